using System;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
	/// <summary>
	/// Responsible for importing and exporting carbon factors.
	/// </summary>
	public interface ICarbonFactorImportExportDomainService : IImportAndExport
	{
		/// <summary>
		/// Imports carbon factors from export model.
		/// Project is taken from <see cref="IProjectImportContext"/>.
		/// </summary>
		void Import(IProjectImportContext importContext);

		/// <summary>
		/// Exports carbon factors from project with the specified <paramref name="projectId"/>.
		/// </summary>
		CarbonFactorExportModel[] Export(Guid projectId);
	}
}
