using System;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting takeoff schedules.
    /// </summary>
    public interface ITakeOffSetImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Exports project takeoff sets.
        /// </summary>
        TakeOffSetExportModel[] Export(Guid projectId);

        /// <summary>
        /// Imports project takeoff sets.
        /// </summary>
        void Import(IProjectImportContext importContext);
    }
}
