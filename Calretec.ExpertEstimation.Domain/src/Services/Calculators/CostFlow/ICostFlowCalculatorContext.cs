/*
 * Inputs and outputs for a cost flow calculation. The active scenario, activities, calendar and
 * resource results by id come in, together with two mutable collections, cost flow result models
 * and cash flow daily results, that a calculator can read or add to.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Dtos.Analysis.CostFlow;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CostFlow
{
    public interface ICostFlowCalculatorContext
    {
        CashFlowScenario ActiveScenario { get; }
        IActivity[] Activities { get; }
        ICalendar Calendar { get; }
        IDictionary<Guid, IResourceCalculationResult> ResourceResultsById { get; }
        ICollection<CostFlowDailyResultCalculationModel> Results { get; }
        ICollection<ICashFlowScenarioDailyResult> DailyResults { get; }
    }

 
}
