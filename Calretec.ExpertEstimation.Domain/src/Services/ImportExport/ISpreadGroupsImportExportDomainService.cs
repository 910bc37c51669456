using System;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for import/export of direct cost schedule spread groups.
    /// </summary>
    public interface ISpreadGroupsImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Exports a project's spread groups.
        /// </summary>
        SpreadGroupExportModel[] Export(Guid projectId);

        /// <summary>
        /// Imports direct cost schedule spread groups.
        /// </summary>
        void Import(IProjectImportContext importContext);
    }
}
