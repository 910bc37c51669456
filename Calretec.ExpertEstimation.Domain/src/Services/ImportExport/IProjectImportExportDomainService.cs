using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.ImportExport.Model;
using System;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting project settings.
    /// </summary>
    public interface IProjectImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Exports project settings into an export model.
        /// </summary>
        ProjectExportModel Export(Guid projectId);

        /// <summary>
        /// Imports project settings from project export model.
        /// </summary>
        Project Import(IProjectImportContext importContext);

        /// <summary>
        /// Imports requested project from archived project node store.
        /// </summary>
        Project ImportFromArchived(IProjectImportContext importContext, Guid projectId);
    }
}
