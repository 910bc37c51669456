/*
 * Data source for building resource usage and assignment trees. It holds the target resource id
 * and rate, the direct and overhead schedule items, matrices, matrix results and items, quotation
 * comparisons, and resources indexed both by id and by name. Its Get methods find cost estimates
 * and their summaries by Guid for quotations, subcontractors, subcontractor schedule items,
 * schedule items, group resources and matrix templates.
 */
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Matrices;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.QuotationComparison;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.SubcontractorComparison;
using Calretec.ExpertEstimation.Dtos.Matrices;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.UsageTree.Resource;

public interface IResourceUsageTreeContext
{
    Guid TargetResourceId { get; }
    decimal TargetResourceRate { get; }
    ICostScheduleItemDataModel[] DirectCostScheduleItems { get; }
    ICostScheduleItemDataModel[] OverheadCostScheduleItems { get; }
    IDictionary<Guid, IMatrix> MatrixById { get; }
    /// <summary>
    /// Matrix results are keyed by string, while MatrixById is keyed by Guid.
    /// </summary>
    IDictionary<string, IMatrixCalculationResult> AllMatrixResults { get; }
    IDictionary<MatrixItemIdentifier, IMatrixItem> AllMatrixItems { get; }
    /// <summary>
    /// Returns the templates for a single matrix, chosen by its id.
    /// </summary>
    IEnumerable<ICostEstimateTemplate> GetMatrixCostEstimateTemplates(Guid matrixId);
    IEnumerable<QuotationComparisonDataModel> QuotationComparisons { get; }
    /// <summary>
    /// A quotation estimate is found by the pair of comparison id and quoter id; the summary method
    /// below uses the same pair.
    /// </summary>
    ICostEstimateDataModel GetQuotationCostEstimate(Guid comparisonId, Guid quoterId);
    CostEstimateSummaryModel GetQuotationCostEstimateSummary(Guid comparisonId, Guid quoterId);

    /// <summary>
    /// Subcontractor lookups come at two levels: the whole estimate for a subcontractor in a
    /// comparison, and, below, the estimate for one schedule item of that subcontractor.
    /// </summary>
    ICostEstimateDataModel GetSubcontractorCostEstimate(Guid subcontractorComparisonId,
        Guid subcontractorId);
    CostEstimateSummaryModel GetSubcontractorCostEstimateSummary(Guid subcontractorComparisonId,
        Guid subcontractorId);

    ICostEstimateDataModel GetSubcontractorItemCostEstimate(Guid subcontractorComparisonId,
        Guid subcontractorId, Guid scheduleItemId);
    CostEstimateSummaryModel GetSubcontractorItemCostEstimateSummary(Guid subcontractorComparisonId,
        Guid subcontractorId,
        Guid scheduleItemId);
    /// <summary>
    /// Resolves a schedule item id to the schedule item model used in subcontractor comparisons.
    /// </summary>
    ICostScheduleItemDataModel GetSubcontractorComparisonScheduleItem(Guid itemCostScheduleItemId);

    /// <summary>
    /// Direct and overhead estimates are fetched by separate methods, so callers choose by schedule
    /// kind.
    /// </summary>
    ICostEstimateDataModel GetDirectCostEstimateDataModel(Guid itemModelId);
    ICostEstimateDataModel GetOverheadCostEstimateDataModel(Guid itemModelId);
    ICostEstimateDataModel GetGroupResourceCostEstimate(Guid id);
    /// <summary>
    /// A matrix template estimate needs both the matrix id and the template id.
    /// </summary>
    ICostEstimateDataModel GetMatrixCostEstimateTemplate(Guid matrixId, Guid matrixTemplateId);
    IDictionary<Guid, ResourceModel> ResourcesById { get; }
    /// <summary>
    /// Lets a resource be found by name as well as by id.
    /// </summary>
    IDictionary<string, ResourceModel> ResourcesByName { get; }
    /// <summary>
    /// Follows the Try pattern: the bool return says whether itemResult was found for the item name
    /// within the given matrix id.
    /// </summary>
    bool TryGetMatrixItemCalculationResult(string matrixItemName, Guid matrixId,
        out IMatrixItemCalculationResult itemResult);
    /// <summary>
    /// Returns the usages of one template, identified by its matrix id and template id.
    /// </summary>
    MatrixCostEstimateTemplateUsagesDto GetMatrixCostEstimateTemplateUsages(Guid templateMatrixId, Guid templateId);
}
