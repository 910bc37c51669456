/*
 * Extends the cost estimate context with the direct cost figures used when calculating an overhead
 * schedule: resource and unit quantities taken from a direct cost schedule's resource usage,
 * totals per resource type, an overall total, and item column data. All base state goes to the
 * full base constructor, so ViewTarget there falls back to projectMessageSource. A missing
 * resource usage or item data is replaced by empty dictionaries, so readers can look up keys
 * without null checks. The totals-by-type map is stored exactly as given.
 */
namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    using System;
    using System.Collections.Generic;

    public class OverheadScheduleCostEstimateCalculationContext : CostEstimateCalculationContext, IOverheadScheduleCostEstimateCalculationContext
    {
        public OverheadScheduleCostEstimateCalculationContext(
            Guid contextId,
            ExpressionLanguage.Functions.Variables variables,
            IDictionary<Guid, Interfaces.IResourceCalculationResultSummary> calculatedResources,
            string parentCode,
            decimal? parentQuantity,
            decimal? parentEstimatedQuantity,
            decimal? parentDuration,
            IDictionary<int, Interfaces.ICostEstimateLine> lines,
            IEnumerable<Interfaces.ICostEstimateLineCalculationResult> results,
            ProjectMessageTypes.ProjectMessageSource projectMessageSource,
            Calculators.ICostEstimateLineFormulaExecutor lineFormulaExecutor,
            Enums.CostEstimateCalculationMode estimateMode,
            Enums.EstimateRepresents estimateRepresents,
            IList<ProjectMessageTypes.ProjectMessage> projectMessages,
            IDictionary<string, Results.IMatrixCalculationResult> matrixItemResultsByMatrixName,
            CalculatedEntities.ResourceUsage directCostScheduleResourceUsage,
            IReadOnlyDictionary<Enums.ResourceType, decimal> directCostTotalsByResourceType,
            decimal directCostTotal,
            IReadOnlyDictionary<string, IReadOnlyDictionary<Guid, Helpers.DirectCostItemColumnData>> directCostItemData = null) :
            base(
                contextId, variables, calculatedResources, parentCode, parentQuantity, parentEstimatedQuantity, parentDuration, lines, results, projectMessageSource,
                lineFormulaExecutor, estimateMode, estimateRepresents, projectMessages, matrixItemResultsByMatrixName)
        {
            // Each dictionary falls back on its own: a null usage, or a usage whose
            // ResourceQuantities or UnitQuantities is null, gives an empty dictionary for that
            // property.
            DirectCostResourceQuantities = directCostScheduleResourceUsage?.ResourceQuantities ?? new Dictionary<Guid, decimal>();
            DirectCostUnitQuantities = directCostScheduleResourceUsage?.UnitQuantities ?? new Dictionary<string, decimal>();
            // No fallback here, so this property is null if the caller passed null.
            DirectCostTotalsByResourceType = directCostTotalsByResourceType;
            // Stored as passed in; it is not derived from the per-type totals.
            DirectCostTotal = directCostTotal;
            // An omitted or null argument becomes an empty outer map.
            DirectCostItemData = directCostItemData ?? new Dictionary<string, IReadOnlyDictionary<Guid, Helpers.DirectCostItemColumnData>>();
        }

        public IDictionary<Guid, decimal> DirectCostResourceQuantities { get; private set; }
        public IDictionary<string, decimal> DirectCostUnitQuantities { get; private set; }
        public IReadOnlyDictionary<Enums.ResourceType, decimal> DirectCostTotalsByResourceType { get; private set; }
        public decimal DirectCostTotal { get; private set; }

        /// <summary>
        /// Dictionary containing Direct Cost Schedule item data by column Id.
        /// Using two level dictionary, first item key is MatrixName ( ResourceKind ) and second is ResourceId.
        /// </summary>
        public IReadOnlyDictionary<string, IReadOnlyDictionary<Guid, Helpers.DirectCostItemColumnData>> DirectCostItemData { get; private set; }
    }
}
