using Calretec.ExpertEstimation.ImportExport.Model;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Context;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    /// <summary>
    /// Provides services for importing/exporting cost estimate aggregate.
    /// </summary>
    public interface ICostEstimateImportExportDomainService
    {
        /// <summary>
        /// Exports a cost estimate.
        /// </summary>
        CostEstimateExportModel Export(ICostEstimate costEstimate, bool withSpreadsheetLinks);
        
        /// <summary>
        /// Builds a cost estimate from <paramref name="exportModel"/>.
        /// </summary>
        IUpdatableCostEstimate Import(CostEstimateExportModel exportModel, IProjectImportContext context);
    }
}
