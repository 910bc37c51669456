using System;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting overhead cost schedules.
    /// </summary>
    public interface IOverheadCostScheduleImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Exports a project's overhead cost schedule.
        /// </summary>
        CostScheduleItemExportModel[] Export(Guid projectId, bool withSpreadsheetLinks);

        /// <summary>
        /// Imports a project's overhead cost schedule.
        /// </summary>
        void Import(IProjectImportContext importContext);
    }
}
