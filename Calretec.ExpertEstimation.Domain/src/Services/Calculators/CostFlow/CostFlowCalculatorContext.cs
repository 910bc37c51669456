/*
 * Carries the inputs and the output collection of one cost flow calculation. The constructor
 * stores the caller's references unchanged, and the calculator reads them and appends its rows to
 * Results.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.Analysis.CostFlow;
using System;
using System.Collections.Generic;
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CostFlow;

using Entities.CashFlowResultsAggregate;
using Entities.CashFlowScenarioAggregate;
using Interfaces;

public class CostFlowCalculatorContext : ICostFlowCalculatorContext
{
    public CashFlowScenario ActiveScenario { get; }
    public IActivity[] Activities { get; }
    public ICalendar Calendar { get; }
    public IDictionary<Guid, IResourceCalculationResult> ResourceResultsById { get; }
    public ICollection<CostFlowDailyResultCalculationModel> Results { get; }
    public ICollection<ICashFlowScenarioDailyResult> DailyResults { get; }

    public CostFlowCalculatorContext(CashFlowScenario activeScenario, IActivity[] activities, ICalendar calendar, IDictionary<Guid, IResourceCalculationResult> resourceResultsByName, ICollection<ICashFlowScenarioDailyResult> dailyResults)
    {
        ActiveScenario = activeScenario;
        Activities = activities;
        Calendar = calendar;
        // The resourceResultsByName argument becomes ResourceResultsById, and the calculator looks
        // it up by resource Guid.
        ResourceResultsById = resourceResultsByName;
        DailyResults = dailyResults;
        // Results starts empty for each context, so it holds only rows from calculations run on
        // this instance.
        Results = new List<CostFlowDailyResultCalculationModel>();
    }
}
