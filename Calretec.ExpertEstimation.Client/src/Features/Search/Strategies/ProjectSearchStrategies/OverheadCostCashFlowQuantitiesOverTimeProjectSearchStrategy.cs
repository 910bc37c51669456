/*
 * Finds overhead cost schedule items whose item number, description or unit matches the search
 * string, and reports each cash flow scenario activity that uses a matched item. Only scenarios
 * calculated by quantities over time are searched. One query per field joins the matched items to
 * those scenarios' activities through each activity's first overhead cost allocation key. Each
 * query yields result models tagged with the field that matched. The queries are deferred and run
 * only when their results are added to the final list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Search.ResultModels;
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Enums.Search;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.Features.Search.Strategies.ProjectSearchStrategies;

public class OverheadCostCashFlowQuantitiesOverTimeProjectSearchStrategy : IProjectSearchStrategy
{
    private readonly ICashFlowScenarioProvider _cashFlowScenarioProvider;
    private readonly IOverheadCostScheduleProvider _overheadCostScheduleProvider;

    /// <summary>
    /// This constructor leaves both providers unset, and DoSearch reads both of them.
    /// </summary>
    public OverheadCostCashFlowQuantitiesOverTimeProjectSearchStrategy()
    {
    }

    public OverheadCostCashFlowQuantitiesOverTimeProjectSearchStrategy(ICashFlowScenarioProvider cashFlowScenarioProvider,
        IOverheadCostScheduleProvider overheadCostScheduleProvider)
    {
        _cashFlowScenarioProvider = cashFlowScenarioProvider;
        _overheadCostScheduleProvider = overheadCostScheduleProvider;
    }

    public SearchArea SearchArea => SearchArea.CashFlowQuantitiesOverTimeOverheadCosts;

    public IEnumerable<SearchResultModel> DoSearch(ISearchStrategyContext searchContext)
    {
        // The same item collection is filtered three times, once per searchable field.
        var overheadCostScheduleItems = _overheadCostScheduleProvider.Items;

        // Each dictionary maps a schedule item Id to its item, so the allocation keys below can be
        // looked up by Id. The search string from the context is the only context value this
        // method reads.
        var overheadCostItemNumberMatched = overheadCostScheduleItems.Where(i => i.ItemNumber.SearchWithin(searchContext.SearchString, StringComparison.InvariantCultureIgnoreCase))
            .ToDictionaryWithCapacity(i => i.Id);

        var overheadCostDescriptionMatched = overheadCostScheduleItems.Where(i => i.Description.SearchWithin(searchContext.SearchString, StringComparison.InvariantCultureIgnoreCase))
            .ToDictionaryWithCapacity(i => i.Id);

        var overheadCostUnitMatched = overheadCostScheduleItems.Where(i => i.Unit.SearchWithin(searchContext.SearchString, StringComparison.InvariantCultureIgnoreCase))
            .ToDictionaryWithCapacity(i => i.Id);

        // This filter is deferred, so each of the three queries below enumerates the provider's
        // scenarios again.
        IEnumerable<CashFlowScenarioModel> cashFlowScenarios = _cashFlowScenarioProvider.Items.Where(i => i.CalculationMethod is CashFlowCalculationMethod.QuantitiesOverTime);

        // Each activity is paired with its scenario, and activities with no overhead allocations
        // are skipped. Only the first allocation key, in enumeration order, is checked. For
        // example, if an activity's allocations enumerate keys 7 then 9 and only item 9's number
        // matches, the activity produces no result. The nested anonymous types are why the
        // scenario is read as a.a.a.scenario.
        var overheadCostItemNumberResults = cashFlowScenarios.SelectMany(scenario => scenario.GetAllActivities(), (scenario, activity) => new { scenario, activity })
            .Where(a => a.activity.OverheadCostAllocations.Any())
            .Select(a => new { a, activityCostScheduleItemId = a.activity.OverheadCostAllocations.Keys.First() })
            .Where(a => overheadCostItemNumberMatched.Keys.Contains(a.activityCostScheduleItemId))
            .Select(a => new { a, scheduleItem = overheadCostItemNumberMatched[a.activityCostScheduleItemId] })
            .Select(a => new CashFlowQuantitiesOverTimeOverheadCostsProjectSearchResultModel(a.scheduleItem.ItemNumber,
                a.a.a.scenario.Name,
                a.scheduleItem.LineNumber,
                a.a.a.scenario.Id,
                a.scheduleItem.Id,
                CashFlowQuantitiesOverTimeSearchResultField.ItemNumber));

        // This query is the same join as the one above, but against description matches. It puts
        // the item's description in the result and tags the result as Description.
        var overheadCostDescriptionResults = cashFlowScenarios.SelectMany(scenario => scenario.GetAllActivities(), (scenario, activity) => new { scenario, activity })
            .Where(a => a.activity.OverheadCostAllocations.Any())
            .Select(a => new { a, activityCostScheduleItemId = a.activity.OverheadCostAllocations.Keys.First() })
            .Where(a => overheadCostDescriptionMatched.Keys.Contains(a.activityCostScheduleItemId))
            .Select(a => new { a, scheduleItem = overheadCostDescriptionMatched[a.activityCostScheduleItemId] })
            .Select(a => new CashFlowQuantitiesOverTimeOverheadCostsProjectSearchResultModel(a.scheduleItem.Description,
                a.a.a.scenario.Name,
                a.scheduleItem.LineNumber,
                a.a.a.scenario.Id,
                a.scheduleItem.Id,
                CashFlowQuantitiesOverTimeSearchResultField.Description));

        // This query is the same join against unit matches, with the unit as the result text.
        var overheadCostUnitResults = cashFlowScenarios.SelectMany(scenario => scenario.GetAllActivities(), (scenario, activity) => new { scenario, activity })
            .Where(a => a.activity.OverheadCostAllocations.Any())
            .Select(a => new { a, activityCostScheduleItemId = a.activity.OverheadCostAllocations.Keys.First() })
            .Where(a => overheadCostUnitMatched.Keys.Contains(a.activityCostScheduleItemId))
            .Select(a => new { a, scheduleItem = overheadCostUnitMatched[a.activityCostScheduleItemId] })
            .Select(a => new CashFlowQuantitiesOverTimeOverheadCostsProjectSearchResultModel(a.scheduleItem.Unit,
                a.a.a.scenario.Name,
                a.scheduleItem.LineNumber,
                a.a.a.scenario.Id,
                a.scheduleItem.Id,
                CashFlowQuantitiesOverTimeSearchResultField.Unit));

        // The list type is the base result model, so each overhead result must be assignable to
        // it.
        var searchResults = new List<CashFlowQuantitiesOverTimeProjectSearchResultModel>();
        // The deferred queries run here, so results are grouped by field in this order. An item
        // that matches in two fields appears twice for each activity, once per field.
        searchResults.AddRange(overheadCostItemNumberResults);
        searchResults.AddRange(overheadCostDescriptionResults);
        searchResults.AddRange(overheadCostUnitResults);

        return searchResults;
    }
}
