using System;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting of direct cost schedule aggregates.
    /// </summary>
    public interface IDirectCostScheduleImportExportDomainService : IImportAndExport
    {
        /// <summary>
        /// Exports a project's direct cost schedule.
        /// </summary>
        CostScheduleItemExportModel[] Export(Guid projectId, bool withSpreadsheetLinks);

        /// <summary>
        /// Creates direct cost schedule aggregates from import model.
        /// </summary>
        void Import(IProjectImportContext importContext);
    }
}
