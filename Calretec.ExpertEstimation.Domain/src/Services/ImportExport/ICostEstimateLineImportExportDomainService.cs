using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for import/export of cost estimate line aggregates.
    /// </summary>
    public interface ICostEstimateLineImportExportDomainService
    {
        /// <summary>
        /// Exports cost estimate lines.
        /// </summary>
        CostEstimateLineExportModel[] Export(IEnumerable<ICostEstimateLine> lines);

        /// <summary>
        /// Imports cost estimate lines.
        /// </summary>
        CostEstimateLineImportResult Import(
            IEnumerable<CostEstimateLineExportModel> lineExportModels,
            DefineCache defineCache,
            IProjectImportContext context);
    }
}
