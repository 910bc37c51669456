/*
 * Contract for the state an escalation calculation works on. It holds the current escalation
 * values per resource, references to direct and overhead schedule items with their results,
 * project currencies, activities and escalated values per schedule item. A CancellationToken lets
 * a long run be stopped. A single method updates escalated rates for a given date through a
 * callback supplied by the caller.
 */
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Resource;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Calretec.ExpertEstimation.Domain.CalculationContexts
{
    public interface IEscalationCalculationContext : ICalculationContextBase
    {
        // Resources
        IReadOnlyDictionary<Guid, ICurrentResourceEscalationValue> CurrentResourceEscalationValues { get; set; }

        // CostSchedules
        Guid ProjectId { get; set; }
        /// <summary>
        /// Direct and overhead item references sit in separate maps because their generic item and
        /// result types differ.
        /// </summary>
        IDictionary<Guid, CostScheduleItemCalculationContextReference<IDirectCostScheduleItem, IDirectCostScheduleItemCalculationResult>> DirectItemReferencesById { get; }
        IDictionary<Guid, CostScheduleItemCalculationContextReference<IOverheadCostScheduleItem, IOverheadCostScheduleItemCalculationResult>> OverheadItemReferencesById { get; }

        // Cancels the context
        CancellationToken CancellationToken { get; }

        Dictionary<string, decimal> ProjectCurrencies { get; set; }
        Dictionary<Guid, IActivity> Activities { get; set; }
        Dictionary<Guid, EscalationScheduleItemResult> ScheduleItemEscalatedValues { get; set; }
        IDictionary<string, Dictionary<Guid, string>> UserColumnValues { get; set; }

        /// <summary>
        /// Takes the current date and an action that receives a resource calculation context, an
        /// ICurrentResourceEscalationValue and a Guid, so the caller decides what is done with each
        /// value.
        /// </summary>
        void UpdateEscalatedRatesForToday(DateTime currentDate, Action<IResourceCalculationResultCalculatorContext, ICurrentResourceEscalationValue, Guid> action);
    }
}
