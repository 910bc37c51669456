/*
 * Sheet-wide state for a metric calculation sheet: variables, every line and collected messages.
 * It also holds read-only totals split by ResourceType for direct, overhead, hidden, risk and
 * opportunity, and pre-adjustment costs, with single figures for cost, margin, post-adjustments,
 * provisional sums and the project. Resource and schedule item lookups, user defined column
 * strings and code sets are keyed by Guid. The sheet's result is not a settable property: it is
 * written through SetCalculatedMetricResult and read back from CalculatedMetricResult.
 */
using Calretec.ExpertEstimation.Calculations.Calculators.Metrics;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts.Modules;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models.Calculation.Metrics;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Calculations.Contexts
{
    public interface IMetricCalculationSheetCalculationContext : ICalculationContextBase
    {
        Guid ContextId { get; }
        Variables Variables { get; }
        IMetricCalculationSheetLineFormulaExecutor LineFormulaExecutor { get; set; }
        string ParentCode { get; }
        List<IMetricCalculationSheetLineCalculationModel> AllLines { get; }
        IList<ProjectMessage> ProjectMessages { get; }
        /// <summary>
        /// Each by-ResourceType dictionary sits beside a single decimal total for the same
        /// category; the interface leaves it to the implementation how the two relate.
        /// </summary>
        IDictionary<ResourceType, decimal> DirectCostTotalsByResourceType { get; }
        decimal DirectCostTotal { get; }
        IDictionary<ResourceType, decimal> OverheadCostTotalsByResourceType { get; }
        decimal OverheadCostTotal { get; }
        IDictionary<ResourceType, decimal> HiddenCostTotalsByResourceType { get; }
        decimal HiddenCostTotal { get; }
        IDictionary<ResourceType, decimal> RiskAndOpportunitiesTotalsByResourceType { get; }
        decimal RiskAndOpportunitiesTotal { get; }
        IDictionary<ResourceType, decimal> PreadjustmentsTotalsByResourceType { get; }
        decimal PreadjustmentsTotal { get; }
        decimal CostTotal { get; }
        decimal MarginTotal { get; }
        decimal PostadjustmentsTotal { get; }
        decimal ProvisionalSumsTotal { get; }
        decimal ProjectTotal { get; }
        /// <summary>
        /// Resource quantities are keyed by resource Guid and unit quantities by unit string.
        /// </summary>
        IDictionary<Guid, decimal> ResourceQuantities { get; }
        IDictionary<string, decimal> UnitQuantities { get; }
        IDictionary<Guid, IMetricResourceCalculationModel> Resources { get; }
        IDictionary<Guid, IResourceCalculationResultSummary> ResourceResults { get; }
        Dictionary<Guid, ResourceUsage> ResourceUsagePerScheduleItem { get; }
        ResourceUsageCache ResourceUsageCache { get; }        
        Dictionary<Guid, IMetricCostScheduleItemCalculationModel> CostScheduleItemCalculationModelsById { get; }
        Dictionary<Guid, string> UserDefinedColumnsById { get; }
        IDictionary<Guid, string> UserDefinedResourceColumnsById { get; }
        IDictionary<Guid, CodeSetDto> CodeSetsById { get; }
        /// <summary>
        /// Nullable, so "no result" and a zero result stay distinguishable;
        /// SetCalculatedMetricResult is the only member here that changes it.
        /// </summary>
        decimal? CalculatedMetricResult { get; }
        void SetCalculatedMetricResult(decimal? result);          
    }
}
