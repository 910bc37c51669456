using System;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
	/// <summary>
	/// Responsible for importing and exporting carbon profiles.
	/// </summary>
	public interface ICarbonProfileImportExportDomainService : IImportAndExport
	{
		/// <summary>
		/// Imports carbon profiles from export model.
		/// Project is taken from <see cref="IProjectImportContext"/>.
		/// </summary>
		void Import(IProjectImportContext importContext);

		/// <summary>
		/// Exports carbon profiles from project with the specified <paramref name="projectId"/>.
		/// </summary>
		CarbonProfileExportModel[] Export(Guid projectId);
	}
}
