/*
 * Contract for the state an overhead cost schedule calculation shares between item calculations.
 * Like the direct context, it holds variables, matrix results, items, cost estimate results and
 * per-item results. It adds read-only totals from the direct cost schedule, given per resource
 * type, as one overall figure and as resource usage. Resource lookups come from
 * IScheduleItemResourceCalculationContext.
 */
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts
{
    public interface IOverheadCostScheduleCalculationContext : IScheduleItemResourceCalculationContext, IHasDirectCostScheduleData
    {
        Variables Variables { get; }

        IDictionary<string, IMatrixCalculationResult> MatrixItemResultsByMatrixName { get; set; }
        IDictionary<Guid, IOverheadCostScheduleItem> ItemsById { get; }
        IDictionary<Guid, ICostEstimateCalculationResult> CostEstimateCalculationResultsById { get; }

        IDictionary<Guid, IOverheadCostScheduleItemCalculationResult> Results { get; }
        /// <summary>
        /// Holds, per item id, the handle that carries the overhead item together with its result.
        /// </summary>
        IDictionary<Guid, CostScheduleItemCalculationContextReference<IOverheadCostScheduleItem, IOverheadCostScheduleItemCalculationResult>> ItemReferencesById { get; }
        /// <summary>
        /// A read-only dictionary behind a getter, so overhead items can read the direct cost
        /// totals by resource type but cannot change them.
        /// </summary>
        IReadOnlyDictionary<ResourceType, decimal> DirectCostScheduleResourceTypeTotals { get; }
        IDictionary<Guid, bool> IsTopLevelParentByItemId { get; }
        ResourceUsage DirectCostResourceUsage { get; }
        /// <summary>
        /// A single decimal total for the direct cost schedule, beside the per-type breakdown
        /// above.
        /// </summary>
        decimal DirectCostScheduleTotal { get; }
        IList<string> Actions { get; set; }
        IDictionary<string, Dictionary<Guid, string>> UserColumnValues { get; set; }

        ProjectScheduledCalculationContext ProjectScheduledCalculationContext { get; }
    }
}
