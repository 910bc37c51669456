/*
 * Computes escalation for a project's active cash flow scenario and stores the results. It walks
 * the stored cash flow resource usage one period at a time, in period-end order. For each period
 * it refreshes the escalated resource rates for that date, then multiplies each schedule item's
 * resource quantities by the rate change. The per-activity results are collected across periods,
 * and the per-schedule-item totals build up in the shared EscalationCalculationContext. Those item
 * totals are then rolled up through the parent hierarchy and headings of the direct and overhead
 * cost schedules, summation formulas are run, and both result aggregates are written before
 * EscalationResultsCalculated is raised.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Interfaces;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Resource;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Services.Calculators.Resource;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Facts.Escalation;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Utils;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Escalation
{
  /// <summary>
  /// The attribute ties this service to ScheduledCalculationType.Escalation.
  /// </summary>
  [Calculates(ScheduledCalculationType.Escalation)]
  public class EscalationCalculationDomainService : DomainServiceThatWritesAggregates,
    IDoCalculations
  {
    private readonly ICashFlowResourceUsageRepository _cashFlowResourceUsageRepository;
    private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;
    private readonly IProjectRepository _projectRepository;
    private readonly IResourceScheduleRepository _resourceScheduleRepository;
    private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
    private readonly IResourceCalculationResultCalculator _resourceCalculationResultCalculator;
    private readonly IResourceCalculatedRateResultCalculator _resourceCalculatedRateResultCalculator;
    /// <summary>
    /// Only these two result repositories are loaded for write, through the unit of work held by
    /// the base class; every other source is read-only.
    /// </summary>
    private readonly IEscalationItemResultsRepository _escalationItemResultsRepository;
    private readonly IEscalationActivityResultsRepository _escalationActivityResultsRepository;
    private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
    private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
    private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
    private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
    /// <summary>
    /// The escalation-context factories run summation formulas against escalation results; the
    /// plain factories below only compile formulas onto the schedule calculation results.
    /// </summary>
    private readonly IFormulaFactory<DirectCostScheduleItemEscalationCalculationContext> _directCostEscalationFormulaFactory;
    private readonly IFormulaFactory<OverheadCostScheduleItemEscalationCalculationContext>
      _overheadCostEscalationFormulaFactory;
    private readonly IFormulaFactory<DirectCostScheduleItemCalculationContext> _directCostFormulaFactory;
    private readonly IFormulaFactory<OverheadCostScheduleItemCalculationContext> _overheadCostFormulaFactory;
    private readonly IGlobalVariablesQueryDomainService _globalVariablesQueryDomainService;
    private readonly IResourceCalculationTemplatesRepository _resourceCalculationTemplatesRepository;
    private readonly ITemplateCalendarCalculationResultsRepository _templateCalendarCalculationResultsRepository;

    /// <summary>
    /// Stores each dependency and passes the unit of work to the base class; there is no other
    /// setup.
    /// </summary>
    public EscalationCalculationDomainService(IUnitOfWork unitOfWork,
      ICashFlowResourceUsageRepository cashFlowResourceUsageRepository,
      ICashFlowScenariosRepository cashFlowScenariosRepository, IProjectRepository projectRepository,
      IResourceScheduleRepository resourceScheduleRepository,
      IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
      IResourceCalculationResultCalculator resourceCalculationResultCalculator,
      IResourceCalculatedRateResultCalculator resourceCalculatedRateResultCalculator,
      IEscalationItemResultsRepository escalationItemResultsRepository,
      IEscalationActivityResultsRepository escalationActivityResultsRepository,
      IDirectCostScheduleRepository directCostScheduleRepository,
      IOverheadCostScheduleRepository overheadCostScheduleRepository,
      IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
      IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
      IFormulaFactory<DirectCostScheduleItemEscalationCalculationContext> directCostEscalationFormulaFactory,
      IFormulaFactory<OverheadCostScheduleItemEscalationCalculationContext> overheadCostEscalationFormulaFactory,
      IFormulaFactory<DirectCostScheduleItemCalculationContext> directCostFormulaFactory,
      IFormulaFactory<OverheadCostScheduleItemCalculationContext> overheadCostFormulaFactory,
      IGlobalVariablesQueryDomainService globalVariablesQueryDomainService,
      IResourceCalculationTemplatesRepository resourceCalculationTemplatesRepository,
      ITemplateCalendarCalculationResultsRepository templateCalendarCalculationResultsRepository) : base(unitOfWork)
    {
      _cashFlowResourceUsageRepository = cashFlowResourceUsageRepository;
      _cashFlowScenariosRepository = cashFlowScenariosRepository;
      _projectRepository = projectRepository;
      _resourceScheduleRepository = resourceScheduleRepository;
      _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
      _resourceCalculationResultCalculator = resourceCalculationResultCalculator;
      _resourceCalculatedRateResultCalculator = resourceCalculatedRateResultCalculator;
      _escalationItemResultsRepository = escalationItemResultsRepository;
      _escalationActivityResultsRepository = escalationActivityResultsRepository;
      _directCostScheduleRepository = directCostScheduleRepository;
      _overheadCostScheduleRepository = overheadCostScheduleRepository;
      _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
      _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
      _directCostEscalationFormulaFactory = directCostEscalationFormulaFactory;
      _overheadCostEscalationFormulaFactory = overheadCostEscalationFormulaFactory;
      _directCostFormulaFactory = directCostFormulaFactory;
      _overheadCostFormulaFactory = overheadCostFormulaFactory;
      _globalVariablesQueryDomainService = globalVariablesQueryDomainService;
      _resourceCalculationTemplatesRepository = resourceCalculationTemplatesRepository;
      _templateCalendarCalculationResultsRepository = templateCalendarCalculationResultsRepository;
    }

    /// <summary>
    /// Runs in a fixed order: checks for early exits, walks usage period by period, stores activity
    /// results, rolls up parent and heading totals, runs summation formulas, stores item results,
    /// then raises the fact. Each later step reads totals that earlier steps accumulated in the
    /// context.
    /// </summary>
    public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
    {
      var projectId = scheduledCalculationContext.ProjectId;
      var projectAggregate = _projectRepository.GetForRead(projectId);
      // FirstOrDefault takes the first active scenario, or null when none is active; the null case
      // is handled just below.
      var currentCashFlowScenario = _cashFlowScenariosRepository.GetForRead(projectId)
        .Scenarios.FirstOrDefault(s => s.IsActive);
      // Both result aggregates are loaded before the checks, so every early exit can clear them in
      // the same unit of work.
      var escalationActivityResults = _escalationActivityResultsRepository.GetForWrite(projectId, UnitOfWork);
      var escalationItemResults = _escalationItemResultsRepository.GetForWrite(projectId, UnitOfWork);

      // With no active scenario, or with escalation switched off, old results are cleared and the
      // fact is raised with null aggregates.
      if (currentCashFlowScenario == null || !currentCashFlowScenario.ScenarioOptions.EscalationOptions
        .IsEscalationEnabled)
      {
        escalationItemResults.ClearResults();
        escalationActivityResults.ClearResults();
        DomainFacts.Raise(new EscalationResultsCalculated(scheduledCalculationContext.ProjectId, null, null));
        return;
      }

      var cashFlowResourceUsageAggregate = _cashFlowResourceUsageRepository.GetForRead(projectId);

      // Usage computed for a different scenario, or empty usage, would give meaningless
      // escalation, so results are cleared the same way.
      if (cashFlowResourceUsageAggregate.CashFlowScenarioId != currentCashFlowScenario.Id ||
          !cashFlowResourceUsageAggregate.ItemsById.Any())
      {
        escalationItemResults.ClearResults();
        escalationActivityResults.ClearResults();
        DomainFacts.Raise(new EscalationResultsCalculated(scheduledCalculationContext.ProjectId, null, null));
        return;
      }

      // The main calculation runs only when at least one resource node has escalation values;
      // otherwise the else branch stores empty results for the scenario.
      if (!currentCashFlowScenario.ScenarioOptions.EscalationOptions.ResourceNodeEscalationOptions.All(n =>
        n.EscalationValues.IsNullOrEmpty()))
      {
        var resourceScheduleCalculationResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId);
        var resourceSchedule = _resourceScheduleRepository.GetForRead(projectId);
        var currencyFactorLookup = projectAggregate.ProjectCurrencySettings.ProjectCurrencies
          .ToDictionaryWithCapacity(c => c.CurrencyCode, c => c.CurrencyToBaseCurrency);
        var directCostScheduleItems = _directCostScheduleRepository.GetForRead(projectId).ItemsById;
        var overheadCostScheduleItems = _overheadCostScheduleRepository.GetForRead(projectId).ItemsById;
        var directCostCalcResults =
          _directCostScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById;
        var overheadCostCalcResults =
          _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById;
        var templates = _resourceCalculationTemplatesRepository.GetForRead(scheduledCalculationContext.ProjectId);
        var templateResults =
          _templateCalendarCalculationResultsRepository.GetForRead(scheduledCalculationContext.ProjectId);

        var directCostItems =
          ScheduleItemExtensions.CreateItemReferences(directCostScheduleItems.Values, directCostCalcResults.Values);
        var overheadCostItems = ScheduleItemExtensions.CreateItemReferences(overheadCostScheduleItems.Values,
          overheadCostCalcResults.Values);

        // GenerateLookup is evaluated here while the context is built, so a cost schedule item
        // missing a user column value throws before any escalation is calculated.
        var escalationCalcContext =
          new EscalationCalculationContext(projectId, resourceSchedule.ItemsById.Values,
            resourceScheduleCalculationResults.ItemsById.Values, resourceSchedule.CategoryFolders.ToArray(),
            currentCashFlowScenario.ScenarioOptions.EscalationOptions.ResourceNodeEscalationOptions.ToArray(),
            currencyFactorLookup, currentCashFlowScenario.Flatten(),
            GenerateLookup(projectId, directCostScheduleItems.Values,
              overheadCostScheduleItems.Values),
            _globalVariablesQueryDomainService.GetGlobalVariables(scheduledCalculationContext.ProjectId),
            templates.Items.ToDictionaryWithCapacity(i => i.Id, i => i),
            templateResults.Items.ToDictionaryWithCapacity(i => i.TemplateId, i => i), directCostItems,
            overheadCostItems, scheduledCalculationContext.CancellationToken);

        // Keyed by activity id; one entry gathers that activity's item results across every
        // period.
        var allItemResults = new Dictionary<Guid, EscalationActivityResult>();
        // Ascending period-end order lets each period's rate update follow on from the previous
        // one; OrderBy is stable, so equal dates keep their source order.
        var existingDailyResults = cashFlowResourceUsageAggregate
          .ItemsById
          .Values
          .OrderBy(d => d.PeriodEndDate);

        foreach (var dailyResult in existingDailyResults)
        {
          // On cancellation the method returns without storing results or raising the fact, so the
          // aggregates loaded for write are not updated here.
          if (escalationCalcContext.CancellationToken.IsCancellationRequested)
          {
            return;
          }

          // The rates must be refreshed for this period's date before its usage is escalated,
          // because CalculateEscalationOnResourceUsage reads CurrentCalculatedRateDelta from the
          // same context.
          escalationCalcContext.UpdateEscalatedRatesForToday(dailyResult.PeriodEndDate,
            CalculateEscalatedCalculatedRate);
          var activitiesEscalationOnDailyResulr = CalculateEscalationOnDailyResult(dailyResult, escalationCalcContext);
          
          // Periods with no escalated activity are skipped, so allItemResults only ever holds
          // activities that have values.
          if (activitiesEscalationOnDailyResulr.Count > 0)
          {
            MergeResults(allItemResults, activitiesEscalationOnDailyResulr.Values);
          }
        }

        escalationActivityResults.SetActivityResults(allItemResults.Values, currentCashFlowScenario.Id);
        
        // Each roll-up gets a new dictionary built from ScheduleItemEscalatedValues, so it sees
        // the entries the context holds at that moment. Summation rows are only replaced
        // afterwards, in the summation steps.
        CalculateParentTotals(directCostScheduleItems.Values.GetItemsByEffectiveParentId(),
          escalationCalcContext.ScheduleItemEscalatedValues.ToDictionaryWithCapacity(i => i.Key, i => (IEscalationScheduleItemResult)i.Value),
          projectAggregate.CalculateUnfinishedTotals);
        // Heading totals run after parent totals, so each heading sums child totals that already
        // include their descendants.
        CalculateHeadingTotals(
          ScheduleItemExtensions.GetItemsByHeading(directCostScheduleItems.Values, directCostScheduleItems),
          escalationCalcContext.ScheduleItemEscalatedValues.ToDictionaryWithCapacity(i => i.Key, i => (IEscalationScheduleItemResult)i.Value));
        
        CalculateParentTotals(overheadCostScheduleItems.Values.GetItemsByEffectiveParentId(),
          escalationCalcContext.ScheduleItemEscalatedValues.ToDictionaryWithCapacity(i => i.Key, i => (IEscalationScheduleItemResult)i.Value),
          projectAggregate.CalculateUnfinishedTotals);
        CalculateHeadingTotals(
          ScheduleItemExtensions.GetItemsByHeading(overheadCostScheduleItems.Values, overheadCostScheduleItems),
          escalationCalcContext.ScheduleItemEscalatedValues.ToDictionaryWithCapacity(i => i.Key, i => (IEscalationScheduleItemResult)i.Value));
        
        // Summation rows are recalculated last, because their formulas read the escalated totals
        // produced by the roll-ups above.
        CalculateDirectCostScheduleSummationTotals(escalationCalcContext, directCostScheduleItems.Values,
          directCostCalcResults);
        
        CalculateOverheadCostScheduleSummationTotals(escalationCalcContext, overheadCostScheduleItems.Values,
          overheadCostCalcResults);
        
        
        // The stored item results are everything the context gathered: the per-period
        // accumulations, the roll-ups and the summation rows.
        escalationItemResults.SetItemResults(escalationCalcContext.ScheduleItemEscalatedValues.Values,
          currentCashFlowScenario.Id);
      }
      else
      {
        // Unlike ClearResults in the early exits, this stores empty result sets tagged with the
        // current scenario id.
        escalationItemResults.SetItemResults(Array.Empty<EscalationScheduleItemResult>(), currentCashFlowScenario.Id);
        escalationActivityResults.SetActivityResults(Array.Empty<EscalationActivityResult>(), currentCashFlowScenario.Id);
      }

      // Raised with the written aggregates, in contrast to the null aggregates used by the early
      // exits.
      DomainFacts.Raise(new EscalationResultsCalculated(scheduledCalculationContext.ProjectId,
        escalationActivityResults, escalationItemResults));
    }

    /// <summary>
    /// Folds one period's activity results into the running collection. The first result seen for
    /// an activity becomes the stored object, and later periods merge their item results into it.
    /// The cast requires each new result to be an EscalationActivityResult; any other
    /// implementation throws InvalidCastException.
    /// </summary>
    private static void MergeResults(Dictionary<Guid, EscalationActivityResult> existingResults,
      ICollection<IEscalationActivityResult> newResults)
    {
      foreach (var item in newResults)
      {
        if (existingResults.TryGetValue(item.Id, out var existingItem))
        {
          existingItem.MergeResults(item.ItemEscalationResults);
        }
        else
        {
          existingResults.Add(item.Id, (EscalationActivityResult)item);
        }
      }
    }

    /// <summary>
    /// Escalates every activity in one period whose summarised usage names at least one resource
    /// that currently has escalation values. It returns only activities that produced values, and
    /// returns a partial dictionary if cancellation is requested.
    /// </summary>
    private static IDictionary<Guid, IEscalationActivityResult> CalculateEscalationOnDailyResult(
      ICashFlowResourceUsageDailyResult dailyResult, EscalationCalculationContext escalationCalcContext)
    {
      var activityResults = new Dictionary<Guid, IEscalationActivityResult>();

      foreach (var actualActivity in dailyResult.ActivityResultsByActivityId.Values)
      {
        // The null-conditional with == true skips activities that have no summarised usage instead
        // of throwing.
        if (actualActivity.GetSummarisedResourceUsage()?.Resources.Any(escalationCalcContext.CurrentResourceEscalationValues.ContainsKey) == true)
        {
          var activityResult = CalculateEscalationOnActivityResult(actualActivity,
            escalationCalcContext, dailyResult.PeriodEndDate);

          // A null result means the activity is not known to the context; results with no dated
          // values are dropped as well.
          if (activityResult != null && activityResult.SummarisedResourceEscalationValues.ResourceValuesPerDatePerId.Any())
          {
            activityResults[actualActivity.ActivityId] = activityResult;
          }
        }

        if (escalationCalcContext.CancellationToken.IsCancellationRequested)
        {
          return activityResults;
        }
      }

      return activityResults;
    }

    /// <summary>
    /// Escalates each item of one activity for the incursion date and returns null when the
    /// context's Activities does not hold the activity id. As a side effect, each non-empty item
    /// result is added to the context's running total for its schedule item, so that total sums
    /// every period processed so far.
    /// </summary>
    private static IEscalationActivityResult CalculateEscalationOnActivityResult(
      IActivityResourceUsageDailyResult activityResult,
      EscalationCalculationContext escalationCalcContext, DateTime incursionDate)
    {
      if (!escalationCalcContext.Activities.TryGetValue(activityResult.ActivityId,
        out var activity))
      {
        return null;
      }

      var itemResults = new Dictionary<Guid, IEscalationItemResult>();

      foreach (var actualResourceItem in activityResult.ItemResultsByItemId.Values)
      {
        if (actualResourceItem.ResourceUsage.Resources.Any(escalationCalcContext.CurrentResourceEscalationValues.ContainsKey))
        {
          var itemEscalationResult =
            CalculateEscalationOnResourceUsage(actualResourceItem, escalationCalcContext,
              incursionDate);
          
          if (itemEscalationResult.ResourceEscalationValues.ResourceValuesPerDatePerId.Any())
          {
            itemResults[actualResourceItem.ScheduleItemId] = itemEscalationResult;
            // This running total is the ItemTotalResourceEscalationValues that the parent and
            // heading roll-ups start from later.
            escalationCalcContext.ScheduleItemEscalatedValues[actualResourceItem.ScheduleItemId]
              .ItemTotalResourceEscalationValues.AddValues(new[] {itemEscalationResult.ResourceEscalationValues});
          }
        }

        if (escalationCalcContext.CancellationToken.IsCancellationRequested)
        {
          // The partial item results are still returned so the caller can finish its own
          // cancellation exit.
          return new EscalationActivityResult(activity.Id, itemResults);
        }
      }

      return new EscalationActivityResult(activity.Id, itemResults);
    }

    /// <summary>
    /// For each escalated resource, multiplies the item's quantity by the resource's current rate
    /// delta. For example, a quantity of 10 with a delta of 2.5 records 25 under that resource and
    /// the incursion date. Resources whose product is zero are not recorded, so an item with no
    /// rate change returns an empty value set that the caller drops.
    /// </summary>
    private static IEscalationItemResult CalculateEscalationOnResourceUsage(
      IItemResourceUsageDailyResult itemResult,
      EscalationCalculationContext escalationCalcContext, DateTime incursionDate)
    {
      var resourceUsageValues = new EscalatedResourceValue();

      // Only resources with current escalation values are used; the rest of the item's quantities
      // are ignored.
      foreach (var resourceUsage in itemResult.ResourceUsage.ResourceQuantities.Where(r =>
        escalationCalcContext.CurrentResourceEscalationValues.ContainsKey(r.Key)))
      {
        var currentResource = escalationCalcContext.CurrentResourceEscalationValues[resourceUsage.Key];
        var escalatedValue = resourceUsage.Value * (currentResource.CurrentCalculatedRateDelta);
        
        if (escalatedValue != decimal.Zero)
        {
          resourceUsageValues.AddValue(resourceUsage.Key, incursionDate, escalatedValue);
        }
      }

      return new EscalationItemResult(itemResult.ScheduleItemId, resourceUsageValues);
    }
    
    /// <summary>
    /// Callback passed to UpdateEscalatedRatesForToday. It first runs the resource's calculation
    /// template on the current base rate, using the base rate itself if the template yields null.
    /// It then applies the currency factor, applied factor, tax impost and rate adjustment, and
    /// writes the result back onto the shared escalation value that the delta is read from.
    /// </summary>
    private void CalculateEscalatedCalculatedRate(
      IResourceCalculationResultCalculatorContext escalationContext,
      ICurrentResourceEscalationValue current, Guid projectId)
    {
      var calculatedResult = _resourceCalculationResultCalculator.Calculate(escalationContext,
        current.ResourceTemplateId, current.CurrentBaseRate);

      var escalatedRateResult =
        _resourceCalculatedRateResultCalculator.CalculateCalculatedRate(calculatedResult ?? current.CurrentBaseRate,
          current.CurrencyFactor, current.AppliedFactor, current.TaxImpost, current.RateAdjustment);

      current.CurrentCalculatedRate = escalatedRateResult;
    }

    /// <summary>
    /// Builds, for each schedule user column, a map from cost schedule item id to that column's
    /// value, covering direct and overhead items together. If two columns share a reference, the
    /// later one overwrites the earlier map, because the indexer assignment replaces the entry.
    /// </summary>
    private IDictionary<string, Dictionary<Guid, string>> GenerateLookup(Guid projectId,
      IEnumerable<IDirectCostScheduleItem> directCostScheduleItems,
      IEnumerable<IOverheadCostScheduleItem> overheadCostScheduleItems)
    {
      var projectUserColumns = _projectRepository.GetForRead(projectId).ProjectUserColumns.ScheduleUserColumns;
      var result = new Dictionary<string, Dictionary<Guid, string>>();

      projectUserColumns.ForEach(column =>
      {
        result[column.Reference] = GenerateLookup(directCostScheduleItems, column);
        // Overhead entries are added into the direct map, so one lookup per column serves both
        // schedules.
        result[column.Reference].AddRange(GenerateLookup(overheadCostScheduleItems, column));
      });

      return result;
    }

    /// <summary>
    /// Every item must carry a value for the column; the first item without one throws an
    /// ExpertEstimationException naming the column, the schedule kind and the item's line number.
    /// </summary>
    private Dictionary<Guid, string> GenerateLookup(IEnumerable<ICostScheduleItem> items, UserColumn userColumn)
    {
      return items.ToDictionaryWithCapacity(i => i.Id, i =>
      {
        if (!i.UserColumnValues.TryGetValue(userColumn.Id, out var value))
        {
          throw new ExpertEstimationException(
            $"User Defined Column {userColumn.Name} was not found on {(i is IDirectCostScheduleItem ? "Direct" : "Overhead")} Cost Schedule Line Number: {i.LineNumber}.");
        }

        return value;
      });
    }

    /// <summary>
    /// Recalculates summation rows of the direct cost schedule for escalation. Only Standard or
    /// Provisional items that have a calculation result take part, in ascending line number order.
    /// </summary>
    private void CalculateDirectCostScheduleSummationTotals(EscalationCalculationContext context,
      ICollection<IDirectCostScheduleItem> directCostScheduleItems,
      IDictionary<Guid, IDirectCostScheduleItemCalculationResult> itemResultsById)
    {
      var adjustedItemsInLineNumberOrder = directCostScheduleItems
        .Where(i => (i.Mode == CostScheduleItemMode.Standard || i.Mode == CostScheduleItemMode.Provisional)
                    && itemResultsById.ContainsKey(i.Id))
        .OrderBy(i => i.LineNumber)
        .ToArray();

      // All candidate formulas are compiled onto their calculation results first, so every
      // candidate has a compiled formula before any summation formula runs.
      adjustedItemsInLineNumberOrder.ForEach(item =>
      {
        itemResultsById[item.Id].CompiledFormula = _directCostFormulaFactory.Create(item.Formula);
      });

      foreach (var item in adjustedItemsInLineNumberOrder)
      {
        var itemResult = itemResultsById[item.Id];

        // A summation row's escalation result is replaced with a new one, discarding any
        // per-period totals gathered for it, and its value comes only from its formula. Line order
        // means a summation row sees results written for earlier summation rows.
        if (itemResult.IsSummation)
        {
          var escalationItemResult = new EscalationScheduleItemResult(item.Id)
          {
            IsSummation = itemResult.IsSummation
          };

          context.ScheduleItemEscalatedValues[item.Id] = escalationItemResult;

          ExecuteFormula(context, item, itemResult, context.ScheduleItemEscalatedValues[item.Id],
            _directCostEscalationFormulaFactory);
        }
      }
    }

    /// <summary>
    /// Mirrors the direct cost version for overhead items, using the overhead formula factories and
    /// contexts.
    /// </summary>
    private void CalculateOverheadCostScheduleSummationTotals(EscalationCalculationContext context,
      ICollection<IOverheadCostScheduleItem> overheadCostScheduleItems,
      IDictionary<Guid, IOverheadCostScheduleItemCalculationResult> itemResultsById)
    {
      var adjustedItemsInLineNumberOrder = overheadCostScheduleItems
        .Where(i => (i.Mode == CostScheduleItemMode.Standard || i.Mode == CostScheduleItemMode.Provisional)
                    && itemResultsById.ContainsKey(i.Id))
        .OrderBy(i => i.LineNumber)
        .ToArray();

      adjustedItemsInLineNumberOrder.ForEach(item =>
      {
        itemResultsById[item.Id].CompiledFormula = _overheadCostFormulaFactory.Create(item.Formula);
      });

      foreach (var item in adjustedItemsInLineNumberOrder)
      {
        var itemResult = itemResultsById[item.Id];

        if (itemResult.IsSummation)
        {
          var escalationItemResult = new EscalationScheduleItemResult(item.Id)
          {
            IsSummation = itemResult.IsSummation
          };
          
          context.ScheduleItemEscalatedValues[item.Id] = escalationItemResult;

          ExecuteFormula(context, item, itemResult, context.ScheduleItemEscalatedValues[item.Id],
            _overheadCostEscalationFormulaFactory);
        }
      }
    }
    
    /// <summary>
    /// Runs an item's formula against its escalation result through a direct cost escalation
    /// context. Invalid formulas are skipped, and a ParserException is swallowed so one unparsable
    /// formula leaves that row at its new empty result without stopping the calculation. Other
    /// exceptions still propagate.
    /// </summary>
    private void ExecuteFormula(EscalationCalculationContext context, IDirectCostScheduleItem item,
      IDirectCostScheduleItemCalculationResult itemResult, EscalationScheduleItemResult itemEscalationResult,
      IFormulaFactory<DirectCostScheduleItemEscalationCalculationContext> formulaFactoryForEscalation)
    {
      try
      {
        var formula = formulaFactoryForEscalation.Create(item.Formula);

        if (!formula.IsValid)
        {
          return;
        }

        var formulaContext = new DirectCostScheduleItemEscalationCalculationContext(context, itemResult, itemEscalationResult);

        formula.Compiled(formulaContext);
      }
      catch (ParserException)
      {
      }
    }
    
    /// <summary>
    /// Overhead counterpart of the direct cost ExecuteFormula, with the same handling of invalid
    /// formulas and parser errors.
    /// </summary>
    private void ExecuteFormula(EscalationCalculationContext context, IOverheadCostScheduleItem item,
      IOverheadCostScheduleItemCalculationResult itemResult, EscalationScheduleItemResult itemEscalationResult,
      IFormulaFactory<OverheadCostScheduleItemEscalationCalculationContext> formulaFactoryForEscalation)
    {
      try
      {
        var formula = formulaFactoryForEscalation.Create(item.Formula);

        if (!formula.IsValid)
        {
          return;
        }

        var formulaContext = new OverheadCostScheduleItemEscalationCalculationContext(context, itemResult, itemEscalationResult);

        formula.Compiled(formulaContext);
      }
      catch (ParserException)
      {
      }
    }
    
    /// <summary>
    /// Rolls escalation totals down the item hierarchy, starting from the root items filed under
    /// Guid.Empty. Only Standard or contributing-formula roots are walked, and the empty-dictionary
    /// case returns at once. Each root subtree is totalled by the recursive CalculateItemTotal.
    /// </summary>
    public void CalculateParentTotals<TCostScheduleItemType>(
      IDictionary<Guid, TCostScheduleItemType[]> itemsByParentId,
      IDictionary<Guid, IEscalationScheduleItemResult> allResults, bool calculateUnfinishedItems)
      where TCostScheduleItemType : ICostScheduleItem
    {
      if (!itemsByParentId.Any())
      {
        return;
      }

      itemsByParentId[Guid.Empty]
        .Where(i => i.Mode == CostScheduleItemMode.Standard || i.IsContributingFormula)
        .OrderBy(i => i.LineNumber).ToArray().ExecuteAsParallelForEach(item =>
        {
          CalculateItemTotal(item, itemsByParentId, allResults, calculateUnfinishedItems);
        });
    }

    /// <summary>
    /// Replaces each heading's total with the combined totals of its children that are not excluded
    /// from the project, are contributing and are not non-contributing formulas, skipping children
    /// with no result.
    /// </summary>
    public void CalculateHeadingTotals<TCostScheduleItemType>(
      IDictionary<TCostScheduleItemType, TCostScheduleItemType[]> itemsByHeadingId,
      IDictionary<Guid, IEscalationScheduleItemResult> resultLookup)
      where TCostScheduleItemType : ICostScheduleItem
    {
      if (!itemsByHeadingId.None())
      {
        // Headings are processed from the highest line number down, so if a heading lists a later
        // heading among its children, that later heading's total is already set.
        foreach (var heading in itemsByHeadingId.OrderByDescending(i => i.Key.LineNumber))
        {
          var headingResult = resultLookup[heading.Key.Id];
          var childResults = heading.Value.Where(r =>
              !r.ExcludedFromProject && r.ItemType == CostScheduleItemType.Contributing &&
              !r.IsNonContributingFormula && resultLookup.ContainsKey(r.Id))
            .Select(c => resultLookup[c.Id]);

          headingResult.ItemTotalResourceEscalationValues =
            new EscalatedResourceValue(childResults.Select(c => c.ItemTotalResourceEscalationValues).ToArray());
        }
      }
    }
    
    /// <summary>
    /// Depth-first total for one item and its included descendants. The item's own total is kept as
    /// its cost estimate; for example, an item with its own 100 and two included children totalling
    /// 30 and 20 ends with a cost estimate of 100 and an item total of 150. Children are totalled
    /// before being summed, so their totals already include their own descendants.
    /// </summary>
    private static void CalculateItemTotal<TCostScheduleItemType>(TCostScheduleItemType item,
      IDictionary<Guid, TCostScheduleItemType[]> itemsByParentId,
      IDictionary<Guid, IEscalationScheduleItemResult> allResults,
      bool calculateUnfinishedItems)
      where TCostScheduleItemType : ICostScheduleItem
    {
      var totalItemResourceEscalationValues = new EscalatedResourceValue();

      // Items without a result still walk their children, so deeper results are totalled, but they
      // receive no total themselves.
      if (allResults.TryGetValue(item.Id, out var result) && result != null)
      {
        result.CostEstimateResourceEscalationValues =
          new EscalatedResourceValue(new[] {result.ItemTotalResourceEscalationValues});
        totalItemResourceEscalationValues = new EscalatedResourceValue(new[] {result.ItemTotalResourceEscalationValues});
      }

      if (itemsByParentId.TryGetValue(item.Id, out var childItems))
      {
        // Unless unfinished totals are requested, only children in the Finished or Check state are
        // recursed into.
        var includedChildItems = childItems
          .Where(i => (i.ItemState == CostScheduleItemState.Finished ||
                       i.ItemState == CostScheduleItemState.Check)
                      || calculateUnfinishedItems)
          .OrderBy(i => i.LineNumber).ToArray();

        includedChildItems.ForEach(c =>
        {
          CalculateItemTotal(c, itemsByParentId, allResults, calculateUnfinishedItems);
        });

        var childIds = includedChildItems.Where(i => i.IsIncludedInCalculations(calculateUnfinishedItems))
          .Select(i => i.Id).ToArray();

        // Summation rows are not added into parent totals; their values come from formulas
        // calculated later.
        var childResults = allResults.Values.Where(r => childIds.Contains(r.Id) && !r.IsSummation).ToArray();

        totalItemResourceEscalationValues.AddValues(childResults.Select(cr => cr.ItemTotalResourceEscalationValues)
          .ToArray());
      }

      if (result == null)
      {
        return;
      }

      // Only contributing, included items take the combined total; other included items keep their
      // own accumulated total.
      if (item.ItemType == CostScheduleItemType.Contributing &&
          item.IsIncludedInCalculations(calculateUnfinishedItems))
      {
        result.ItemTotalResourceEscalationValues = totalItemResourceEscalationValues;
      }

      // Items excluded from calculations end with an empty total, so they add nothing to any
      // heading that sums them later.
      if (!item.IsIncludedInCalculations(calculateUnfinishedItems))
      {
        result.ItemTotalResourceEscalationValues = new EscalatedResourceValue();
      }
    }
  }
}
