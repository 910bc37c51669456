/*
 * Contract for the state a direct cost schedule calculation shares between item calculations. It
 * holds variables, matrix results, items, cost estimate results and per-item results, each in its
 * own keyed map. Resource lookups and the project id come from
 * IScheduleItemResourceCalculationContext.
 */
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts
{
    public interface IDirectCostScheduleCalculationContext : IScheduleItemResourceCalculationContext
    {
        Variables Variables { get; }

        /// <summary>
        /// Settable, so the whole matrix result map can be replaced, while ItemsById and Results
        /// expose only getters.
        /// </summary>
        IDictionary<string, IMatrixCalculationResult> MatrixItemResultsByMatrixName { get; set; }
        IDictionary<Guid, IDirectCostScheduleItem> ItemsById { get; }
        IDictionary<Guid, ICostEstimateCalculationResult> CostEstimateCalculationResultsById { get; }

        IDictionary<Guid, IDirectCostScheduleItemCalculationResult> Results { get; }
        /// <summary>
        /// Holds, per item id, the handle that carries the item together with its result.
        /// </summary>
        IDictionary<Guid, CostScheduleItemCalculationContextReference<IDirectCostScheduleItem, IDirectCostScheduleItemCalculationResult>> ItemReferencesById { get; }
        /// <summary>
        /// The outer key is a string and the inner map goes from a Guid to a string value.
        /// </summary>
        IDictionary<string, Dictionary<Guid, string>> UserColumnValues { get; set; }
        IDictionary<Guid, bool> IsTopLevelParentByItemId { get; }
        IList<string> Actions { get; set; }
        /// <summary>
        /// Typed as the concrete ProjectScheduledCalculationContext, not as an interface.
        /// </summary>
        ProjectScheduledCalculationContext ProjectScheduledCalculationContext { get; }
    }
}
