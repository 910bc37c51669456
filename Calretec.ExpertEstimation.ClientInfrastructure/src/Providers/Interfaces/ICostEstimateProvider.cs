/*
 * Builds on IProjectModelDataProvider to return ICostEstimateDataModel instances keyed by Guid ids
 * for direct, overhead and group resource items, matrix templates, quoters and subcontractors,
 * plus managed defines and CostEstimateSummaryModel summaries for quotations and subcontractors.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.Dtos.CostEstimates;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces
{
    public interface ICostEstimateProvider : IProjectModelDataProvider
    {
        /// <summary>
        /// bypassCache defaults to false and appears only on the direct, overhead and group
        /// resource getters; passing true asks for an uncached result.
        /// </summary>
        ICostEstimateDataModel GetDirectCostEstimateDataModel(Guid directCostScheduleItemId, bool bypassCache = false);
        
        ICostEstimateDataModel GetOverheadCostEstimateDataModel(Guid overheadCostScheduleItemId, bool bypassCache = false);
        
        ICostEstimateDataModel GetGroupResourceCostEstimateDataModel(Guid groupResourceItemId, bool bypassCache = false);

        ICostEstimateDataModel GetMatrixTemplateCostEstimate(Guid matrixId, Guid matrixTemplateId);

        ICostEstimateDataModel GetQuotationCostEstimate(Guid quotationComparisonId, Guid quoterId);
        ICostEstimateDataModel GetSubcontractorComparisonCostEstimate(Guid subcontractorComparisonId, Guid subcontractorId);

        ICostEstimateDataModel GetSubcontractorItemCostEstimate(Guid comparisonId, Guid subcontractorId, Guid id);

        /// <summary>
        /// Unlike the other quotation methods, returns a ManagedDefineListDto rather than a data
        /// model, and names its second id quotationId rather than quoterId.
        /// </summary>
        ManagedDefineListDto GetManagedDefinesForQuotationCostEstimate(Guid quotationComparisonId, Guid quotationId);

        /// <summary>
        /// Summary methods return a CostEstimateSummaryModel rather than the full data model with
        /// lines.
        /// </summary>
        CostEstimateSummaryModel GetQuotationCostEstimateSummary(Guid comparisonId, Guid quoterId);

        CostEstimateSummaryModel GetSubcontractorCostEstimateSummary(Guid subcontractorComparisonId, Guid subcontractorId);

        CostEstimateSummaryModel GetSubcontractorItemCostEstimateSummary(Guid subcontractorComparisonId, Guid subcontractorId,
            Guid scheduleItemId);
    }
}
