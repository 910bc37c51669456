using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.ImportExport.Model;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    ///     Provides services for importing/exporting project save points.
    /// </summary>
    public interface IProjectSavePointsImportExportDomainService : IImportAndExport
    {
        /// <summary>
        ///     Exports project save points.
        /// </summary>
        ProjectSavePointsExportModel ExportSavePoints(Guid projectId);

        /// <summary>
        ///     Imports project save points.
        /// </summary>
        void Import(IProjectImportContext importContext);
    }
}
