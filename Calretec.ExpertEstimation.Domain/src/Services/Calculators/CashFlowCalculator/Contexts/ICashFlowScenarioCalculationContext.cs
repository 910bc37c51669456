/*
 * Bundles what a cash flow scenario calculation reads: the scenario, its activities, calendar and
 * non-working days, scenario options, resource results, cost schedule items and payment models
 * keyed by Guid, the project total and a progress claim date resolver. Every member is get-only.
 * Several members expose mutable collections, however, so code holding the context can add or
 * change entries without replacing the collection.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.CalculationModels;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.ProgressClaimDateResolvers;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.Contexts
{
    public interface ICashFlowScenarioCalculationContext
    {
        /// <summary>
        /// Each of these two dictionaries is keyed by DateTime, so it holds at most one result per
        /// date.
        /// </summary>
        IDictionary<DateTime, ICashFlowResourceUsageDailyResult> ResourceUsageResults { get; }
        IDictionary<DateTime, CashFlowScenarioDailyResult> OriginalDailyResultsByDate { get; }

        ICashFlowScenario Scenario { get; }
        IEnumerable<IActivity> Activities { get; }
        IDictionary<Guid, IResourceCalculationResult> CalculatedResourceResults { get; }
        IHaveScenarioOptions ScenarioOptions { get; }
        /// <summary>
        /// Maps a pair of a Guid and a DateTime to a resolved DateTime, and holds one entry per
        /// pair.
        /// </summary>
        IDictionary<Tuple<Guid, DateTime>, DateTime> PaymentDateCache { get; }
        ICalendar Calendar { get; }
        /// <summary>
        /// An IList, so messages can be appended during a calculation.
        /// </summary>
        IList<ProjectMessage> ProjectMessages { get; }
        ISet<DateTime> NonWorkingDays { get; }
        decimal ProjectTotal { get; }
        IProgressClaimDateResolver ProgressClaimDateResolver { get; }

        IDictionary<Guid, ICostPaymentProcessingItemCalculationModel> CostPaymentProcessingItemCalculationModelsById { get; }
        IDictionary<Guid, IDirectCostScheduleItemForCashFlowCalculations> DirectItemsById { get; }
        IDictionary<Guid, ICostScheduleItemForCashFlowCalculations> OverheadItemsById { get; }
        IDictionary<Guid, ICostPaymentLagItemCalculationModel> CostPaymentLagItemCalculationModelsById { get; }
        ProjectScheduledCalculationContext ProjectCalculationContext { get; }
    }
}
