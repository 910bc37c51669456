/*
 * Converts two byte-array import models, catsDcDataImportModel and catsOhDataImportModel, into a
 * single ProjectExportModel.
 */
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
	public interface ICatsImportModelToExportModelDomainService
	{
		ProjectExportModel ToExportModel(byte[] catsDcDataImportModel, byte[] catsOhDataImportModel);
	}
}
