/*
 * Builds a day-by-day cash flow for one scenario. Calculate creates the daily results, then passes
 * each activity to a derived class's CalculateActivity. It then layers advanced deferred income
 * and costs on top, fills calendar gaps and renumbers the days. It turns accrued resource usage
 * and escalation into running balances and finally totals them by resource type. The protected
 * helpers let derived calculators post two figures for each item: a delayed cost on a
 * payment-plus-delay day and a matching accrual on the day of the work. Later steps net the two
 * out, walking the days in date order. Per-instance caches keep state between calls.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredCost;
using Calretec.ExpertEstimation.Calculations.Calculators.AdvancedDeferredIncome;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.Contexts;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Models;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.CashFlow;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator;

/// <summary>
/// Base for scenario calculators that differ only in how a single activity is posted into the daily
/// results; everything after that step is shared here.
/// </summary>
public abstract class CashFlowScenarioCalculator<TContextType>(
    IAdvancedDeferredIncomeCalculator advancedDeferredIncomeCalculator,
    IAdvancedDeferredCostCalculator advancedDeferredCostCalculator)
    : ICashFlowScenarioCalculator<TContextType> where TContextType : ICashFlowScenarioCalculationContext
{
    /// <summary>
    /// Called by Calculate once per activity, in the order of context.Activities, until
    /// cancellation is requested. Implementations add into the shared dictionary, typically through
    /// ItemDelayResourceUsage, ItemDelayEscalationValue and GetDailyResultForDate, and may add new
    /// days to it.
    /// </summary>
    protected internal abstract void CalculateActivity(
        IActivity activity,
        IDictionary<DateTime, CashFlowScenarioDailyResult> resultsByDate, TContextType context);

    #region Private Readonly Fields

    /// <summary>
    /// Used only to check advanced deferred costs for balance and report any remainder; the cost
    /// values written to the days come from the scenario options themselves.
    /// </summary>
    private readonly IAdvancedDeferredCostCalculator _advancedDeferredCostCalculator = advancedDeferredCostCalculator;

    /// <summary>
    /// Computes the values of advanced deferred income models against the project total; those
    /// computed values are what get written to the days.
    /// </summary>
    private readonly IAdvancedDeferredIncomeCalculator _advancedDeferredIncomeCalculator =
        advancedDeferredIncomeCalculator;

    #endregion

    #region Protected Properties

    protected ConcurrentDictionary<DateTime, bool> WorkingDayCache = new();

    #endregion

    #region Private Fields

    /// <summary>
    /// Memo for GetPeriodDateRange keyed by activity id and the period end date of a daily result.
    /// Entries last as long as this calculator instance, and nothing in this class removes them.
    /// </summary>
    private readonly Dictionary<(Guid, DateTime), DateRangeModel> _dateRangeCache = new();

    #endregion

    /// <summary>
    /// Entry point. An empty result comes back either when there are no activities or when
    /// cancellation is found after the activity loop. The order of the later steps matters: gap
    /// filling must come before AdjustAccruedResourceUsage, because that step looks up the exact
    /// previous calendar day.
    /// </summary>
    public IEnumerable<CashFlowScenarioDailyResult> Calculate(TContextType context)
    {
        // A null list and an empty list are treated alike, so no daily results are generated at
        // all.
        if (context.Activities == null || context.Activities.None())
        {
            return [];
        }

        IDictionary<DateTime, CashFlowScenarioDailyResult> dailyResults =
            CashFlowDailyResultGenerator.CreateCashFlowDayResults(context);

        foreach (IActivity activity in context.Activities)
        {
            // Cancellation is checked before each activity, so a request stops the loop between
            // activities, not inside one.
            if (IsCancelled(context))
            {
                break;
            }

            CalculateActivity(activity, dailyResults, context);
        }

        // Advanced deferred income and costs are still applied after a cancelled loop; the check
        // just below then discards the whole result.
        ApplyAdvancedDeferredIncome(context, dailyResults);

        ApplyAdvancedDeferredCosts(context, dailyResults);

        if (IsCancelled(context))
        {
            return [];
        }

        // Must run after every posting step, because those steps can add days; the month-end
        // extension is then based on the latest day they created.
        CreateMissingResults(dailyResults);

        // Turns the raw per-day accrued and cost postings into running balances, walking the days
        // in date order.
        AdjustAccruedResourceUsage(
            dailyResults,
            context.CalculatedResourceResults,
            context);

        // Valued last, over every daily result including days added by the gap filling.
        GenerateResourceTypeTotals(dailyResults.Values, context.CalculatedResourceResults);

        IEnumerable<CashFlowScenarioDailyResult> result = dailyResults.Values.AsEnumerable();

        return result;
    }

    /// <summary>
    /// Reads the token from the project-level context, so cancelling the project calculation stops
    /// every scenario that shares it.
    /// </summary>
    private bool IsCancelled(TContextType context)
    {
        return context.ProjectCalculationContext.CancellationToken.IsCancellationRequested;
    }

    private void ApplyAdvancedDeferredCosts(TContextType context,
        IDictionary<DateTime, CashFlowScenarioDailyResult> resultsByDate)
    {
        // Copies each configured cost into a calculation model (id, date, value) so the calculator
        // can assess them as a set.
        AdvancedDeferredCostCalculationContext calculationContext = new(
            context.ScenarioOptions.AdvancedDeferredCosts.Select(
                advancedDeferredCost => new AdvancedDeferredCostCalculationModel(
                    advancedDeferredCost.Id,
                    advancedDeferredCost.Date,
                    advancedDeferredCost.Value)).ToArray());
        _advancedDeferredCostCalculator.Calculate(calculationContext);

        // Any non-zero remainder is reported as a project message for this scenario; the
        // calculation still goes on and the costs are applied as configured.
        if (calculationContext.UnbalancedAmount != 0m)
        {
            context.ProjectMessages.Add(new CashFlowScenarioOptionsAdvancedDeferredCostsUnbalancedProjectMessage(
                context.Scenario.Id,
                context.Scenario.Name,
                calculationContext.UnbalancedAmount));
        }

        // Each cost lands on its own date, and only where a daily result already exists for that
        // exact key; others are skipped silently. Assignment means that when two costs share a
        // date, the later one in the list wins. A null value is written as 0.
        foreach (IAdvancedDeferredCost advancedDeferredCost in context.ScenarioOptions.AdvancedDeferredCosts)
        {
            if (!resultsByDate.TryGetValue(advancedDeferredCost.Date, out CashFlowScenarioDailyResult? result))
            {
                continue;
            }

            result.AdvancedDeferredCosts = advancedDeferredCost.Value ?? 0m;
        }
    }

    private void ApplyAdvancedDeferredIncome(TContextType context,
        IDictionary<DateTime, CashFlowScenarioDailyResult> resultsByDate)
    {
        // The project total is passed so that models using a percentage of the contract value can
        // be turned into amounts by the calculator.
        AdvancedDeferredIncomeCalculationContext calculationContext = new(
            context.ScenarioOptions.AdvancedDeferredIncome.Select(
                adi => new AdvancedDeferredIncomeCalculationModel(
                    adi.Id,
                    adi.Date,
                    adi.CalculationMethod,
                    adi.Value,
                    adi.PercentageOfContractValue)).ToArray(),
            context.ProjectTotal);
        _advancedDeferredIncomeCalculator.Calculate(calculationContext);

        if (calculationContext.UnbalancedAmount != 0m)
        {
            context.ProjectMessages.Add(new CashFlowScenarioOptionsAdvancedDeferredIncomeUnbalancedProjectMessage(
                context.Scenario.Id,
                context.Scenario.Name,
                calculationContext.UnbalancedAmount));
        }

        // OnDaySpecified books each computed value as received income on the model's own date,
        // with no claim, delay or accrual.
        if (context.ScenarioOptions.AdvancedDeferredIncomeProcessingMethod ==
            AdvancedDeferredIncomeProcessingMethod.OnDaySpecified)
        {
            foreach (IAdvancedDeferredIncomeCalculationModel calculationModel in calculationContext.CalculationModels)
            {
                // Models dated on a day that has no daily result are skipped, not created.
                if (!resultsByDate.TryGetValue(calculationModel.Date,
                        out CashFlowScenarioDailyResult? result))
                {
                    continue;
                }

                result.IncomePerAdvancedDeferredIncome[calculationModel.Id] = calculationModel.Value ?? 0m;
            }

            return;
        }

        // Any other processing method treats each model as claimed at a progress claim and
        // received IncomeDelay days later, with the amount accrued in between.
        foreach (IAdvancedDeferredIncomeCalculationModel calculationModel in calculationContext.CalculationModels)
        {
            if (!resultsByDate.TryGetValue(calculationModel.Date,
                    out CashFlowScenarioDailyResult? result))
            {
                continue;
            }

            // The claim date is resolved from the scenario, its calendar and the daily result on
            // the model's date.
            DateTime? progressClaimDate =
                context.ProgressClaimDateResolver.ResolveDate(context.Scenario, context.Calendar, result);
            // When no claim date resolves, the method returns at once, so this model and every
            // model after it gets no claim, income or accrual.
            if (!progressClaimDate.HasValue)
            {
                return;
            }

            // Example: a claim on 31 March with IncomeDelay 30 gives a receiving day of 30 April.
            // A negative delay gives a receiving day before the claim.
            DateTime incomeResultDate = progressClaimDate.Value.AddDays(context.ScenarioOptions.IncomeDelay);
            // Claim and receiving days are created when they are missing, unlike the day the model
            // itself sits on.
            ICashFlowScenarioDailyResult incomeReceivingDayResult =
                GetDailyResultForDate(resultsByDate, incomeResultDate);
            {
                // The claim amount goes on the claim day and the same amount goes on the receiving
                // day, both keyed by the model id.
                GetDailyResultForDate(resultsByDate, progressClaimDate.Value)
                    .ClaimIncomePerAdvancedDeferredIncome[calculationModel.Id] = calculationModel.Value ?? 0m;
                incomeReceivingDayResult.IncomePerAdvancedDeferredIncome[calculationModel.Id] =
                    calculationModel.Value ?? 0m;
            }

            // Accrue up to the day before
            AccrueResultAdvancedDeferredIncome(resultsByDate, progressClaimDate.Value, incomeResultDate,
                incomeReceivingDayResult);
        }
    }

    /// <summary>
    /// Posts one resource quantity twice. The cost side goes to the day paymentDate plus
    /// resourceCostDelay, creating that day if needed, and the accrual side goes to todaysResult.
    /// Example: payment on 10 March with a delay of 30 puts the cost on 9 April. After
    /// AdjustAccruedResourceUsage runs, the accrual then stands from 10 March through 8 April and
    /// nets to zero on 9 April.
    /// </summary>
    protected internal void ItemDelayResourceUsage(IActivity activity, Guid scheduleItemId,
        ICashFlowScenarioDailyResult todaysResult,
        IDictionary<DateTime, CashFlowScenarioDailyResult> dailyResults,
        IResourceCalculationResult calculatedResourceResult,
        decimal resourceQuantity, int resourceCostDelay, DateTime paymentDate)
    {
        DateTime dateToReceiveDelayedResults = paymentDate.AddDays(resourceCostDelay);
        GetDailyResultForDate(dailyResults, dateToReceiveDelayedResults).GetResourceUsageForActivityId(activity.Id)
            .CostResourceUsageByScheduleItemId
            .GetOrAdd(scheduleItemId, _ => new ResourceUsage())
            .AddQuantity(calculatedResourceResult, resourceQuantity);

        // The accrual is recorded only on today's result; AdjustAccruedResourceUsage later carries
        // it forward day by day until the cost day takes it back off.
        todaysResult.GetResourceUsageForActivityId(activity.Id).AccruedResourceUsageByScheduleItemId
            .GetOrAdd(scheduleItemId, _ => new ResourceUsage())
            .AddQuantity(calculatedResourceResult, resourceQuantity);
    }

    /// <summary>
    /// Finds the period an activity's quantities belong to for a given day. The start is the latest
    /// quantity date on or before the day's PeriodEndDate. The end is that start advanced by the
    /// scenario's period length (a day when unset) and capped at the activity's FinishDate.
    /// </summary>
    protected DateRangeModel GetPeriodDateRange(IActivity activity, ICashFlowScenarioDailyResult todaysResult,
        TContextType context)
    {
        // Memoised by activity and period end date, because the range is built from the
        // activity's own quantity dates and clamped to its own FinishDate.
        if (_dateRangeCache.TryGetValue((activity.Id, todaysResult.PeriodEndDate.Date),
                out DateRangeModel? dateRange)) return dateRange;

        // Example: quantity dates of 1, 8 and 15 January with a PeriodEndDate of 10 January leave
        // 8 and 1 January, newest first, so the start is 8 January.
        DateTime[] filteredQuantityDates = activity.Quantities.Keys
            .Where(k => k.Date <= todaysResult.PeriodEndDate.Date)
            .OrderByDescending(k => k).ToArray();

        // Throws when the activity has no quantity on or before the period end, for example when
        // the day falls before the activity's first quantity.
        if (filteredQuantityDates.IsNullOrEmpty())
        {
            throw new ExpertEstimationException("Period Start Date not found in Quantities for Items");
        }

        DateTime periodStartDate = filteredQuantityDates.FirstOrDefault();

        DateTime endDate = periodStartDate.AddCashFlowPeriod(
            context.Scenario.PeriodLength ?? CashFlowPeriodLength.Day,
            false);
        // Capping keeps a period that starts near the end of the activity from reaching past its
        // finish.
        if (endDate > activity.FinishDate)
        {
            endDate = activity.FinishDate;
        }


        DateRangeModel result = new(periodStartDate, endDate);
        // Cached only after success; a throwing lookup is not stored and will throw again on the
        // next call.
        _dateRangeCache[(activity.Id, todaysResult.PeriodEndDate.Date)] = result;

        return result;
    }

    /// <summary>
    /// Fills every missing calendar day from the earliest key up to the last day of the latest
    /// key's month, then renumbers all days. Keys.Max needs at least one entry, so an empty
    /// dictionary throws.
    /// </summary>
    protected internal void CreateMissingResults(
        IDictionary<DateTime, CashFlowScenarioDailyResult> resultsByDate)
    {
        DateTime[] allDates = resultsByDate.OrderBy(result => result.Key).Select(result => result.Key).ToArray();

        // Example: a latest day of 20 March gives a month end of 31 March.
        DateTime maxDate = resultsByDate.Keys.Max().Date;

        int daysInMonth = DateTime.DaysInMonth(maxDate.Year, maxDate.Month);
        DateTime endOfMonthEndDate = new(maxDate.Year, maxDate.Month, daysInMonth);

        // Starts from the earliest existing key, which always exists, so the first gap always has
        // its previous day present.
        DateTime date = allDates.Min();

        // The comparison is strict, so the loop stops on the month-end date itself and does not
        // add that day.
        while (date.Date < endOfMonthEndDate)
        {
            if (!resultsByDate.ContainsKey(date))
            {
                CashFlowScenarioDailyResult resultForDate = new(date);
                // Accrue resources from the day before
                if (resultsByDate.TryGetValue(date.AddDays(-1), out CashFlowScenarioDailyResult? previousResult))
                {
                    foreach (KeyValuePair<Guid, ICashFlowScenarioResourceUsagePerActivity> kvp in
                             previousResult.ResourceUsagePerActivity)
                    {
                        ICashFlowScenarioResourceUsagePerActivity resourceUsageForActivity =
                            resultForDate.GetResourceUsageForActivityId(kvp.Key);

                        foreach (KeyValuePair<Guid, ResourceUsage> usage in
                                 kvp.Value.AccruedResourceUsageByScheduleItemId)
                        {
                            resourceUsageForActivity.AccruedResourceUsageByScheduleItemId
                                .GetOrAdd(usage.Key, _ => new ResourceUsage()).AddQuantities(new[]
                                    { usage.Value }, 1m); // passing unultiplied resources to avoid double counting
                        }
                    }

                    foreach (KeyValuePair<Guid, ICashFlowScenarioActivityEscalationValue> kvp in
                             previousResult.EscalationValuePerActivity)
                    {
                        ICashFlowScenarioActivityEscalationValue escalationValueForActivity =
                            resultForDate.GetEscalationValueForActivityId(kvp.Key);

                        // Escalation accruals are summed resource by resource, with a zero entry
                        // added first for any resource not yet present.
                        foreach (KeyValuePair<Guid, decimal> accruedEscalation in kvp.Value
                                     .AccruedEscalationValueByResourceId)
                        {
                            if (!escalationValueForActivity.AccruedEscalationValueByResourceId.ContainsKey(
                                    accruedEscalation.Key))
                            {
                                escalationValueForActivity.AccruedEscalationValueByResourceId.Add(accruedEscalation.Key,
                                    0m);
                            }

                            escalationValueForActivity.AccruedEscalationValueByResourceId[accruedEscalation.Key] +=
                                accruedEscalation.Value;
                        }
                    }

                    // Keyed by the date part so the next iteration's lookup of date minus one day
                    // matches it.
                    resultsByDate.Add(date.Date, new CashFlowScenarioDailyResult(date));
                }
            }

            date = date.AddDays(1);
        }

        // Renumbering is needed because the added days shift the position of every later day.
        RefreshPeriodNumbers(resultsByDate);
    }

    /// <summary>
    /// Numbers every entry 1, 2, 3 and so on in ascending date order, so each day counts as its own
    /// period whatever the scenario's period length. Example: keys for 1, 2 and 3 March get periods
    /// 1, 2 and 3.
    /// </summary>
    protected internal void RefreshPeriodNumbers(IDictionary<DateTime, CashFlowScenarioDailyResult> resultsByDate)
    {
        int period = 1;
        foreach (KeyValuePair<DateTime, CashFlowScenarioDailyResult> result in resultsByDate.OrderBy(r => r.Key))
        {
            result.Value.PeriodNumber = period;
            period++;
        }
    }

    /**
     * Adjust the accrued resource usage available to the cash flow awareness layer by removing the resource usage
     * already declared.
     *
     * This is necessary because the resources are specified as being declared to the cash flow system *as* they
     * are cascaded, but we don't have access to the cash flow system from the deep layers of the activity calculation.
     * By stripping this out later, which we can do given that we know how much we cascade, we can keep the behaviour
     * needed for the cash flow system seperate from the main calculation mechanism.
     */
    protected internal void AdjustAccruedResourceUsage(
        IDictionary<DateTime, CashFlowScenarioDailyResult> resultsByDate,
        IDictionary<Guid, IResourceCalculationResult> calculatedResourceResults,
        ICashFlowScenarioCalculationContext context)
    {
        // Dates are processed in ascending order, so each day's previous day has already been
        // turned into a running balance before it is carried forward. Example: an accrual of 10 on
        // day 1 with its cost on day 3 gives balances of 10 on day 1, 10 on day 2 and 0 on day 3.
        foreach (KeyValuePair<DateTime, CashFlowScenarioDailyResult> cashFlowDailyResult in
                 resultsByDate.OrderBy(result => result.Key))
        {
            // Every activity in the context is visited on every day, not only the activities
            // posted on that day, so balances keep carrying through days with no postings.
            foreach (IActivity activity in context.Activities)
            {
                ICashFlowScenarioResourceUsagePerActivity resourceUsageForActivity =
                    cashFlowDailyResult.Value.GetResourceUsageForActivityId(activity.Id);
                AccumulatePreviousAccruedUsage(cashFlowDailyResult.Value, resourceUsageForActivity, resultsByDate);

                // Each day's cost usage is subtracted from the accrued usage for the same schedule
                // item, adding an accrued entry if none exists yet.
                foreach (KeyValuePair<Guid, ResourceUsage> scheduleItemResourceUsages in
                         resourceUsageForActivity.CostResourceUsageByScheduleItemId)
                {
                    ResourceUsage accruedResourceUsageForScheduleItem = resourceUsageForActivity
                        .AccruedResourceUsageByScheduleItemId
                        .GetOrAdd(scheduleItemResourceUsages.Key, _ => new ResourceUsage());

                    foreach (KeyValuePair<Guid, decimal> resourceUsage in scheduleItemResourceUsages.Value
                                 .ResourceQuantities)
                    {
                        // The indexer throws when a costed resource has no entry in
                        // calculatedResourceResults.
                        accruedResourceUsageForScheduleItem.AddQuantity(
                            calculatedResourceResults[resourceUsage.Key],
                            -1 * resourceUsage.Value);
                    }
                }

                ICashFlowScenarioActivityEscalationValue activityEscalationValue =
                    cashFlowDailyResult.Value.GetEscalationValueForActivityId(activity.Id);

                AccumulatePreviousEscalationValue(cashFlowDailyResult.Value, activityEscalationValue, resultsByDate);

                // The same carry-then-subtract pattern applies to escalation: carried accrued
                // escalation minus the escalation paid on this day.
                foreach (KeyValuePair<Guid, decimal> escalationValue in activityEscalationValue
                             .EscalationValueByResourceId)
                {
                    if (!activityEscalationValue.AccruedEscalationValueByResourceId.ContainsKey(escalationValue.Key))
                    {
                        activityEscalationValue.AccruedEscalationValueByResourceId.Add(escalationValue.Key, 0m);
                    }

                    activityEscalationValue.AccruedEscalationValueByResourceId[escalationValue.Key] -=
                        escalationValue.Value;
                }
            }
        }
    }

    /// <summary>
    /// Adds the previous calendar day's accrued usage for the same activity into this day's accrued
    /// usage. The previous day is PeriodEndDate minus one day, matched on the exact key; with no
    /// such entry nothing is carried, so the running balance restarts there.
    /// </summary>
    protected internal void AccumulatePreviousAccruedUsage(
        ICashFlowScenarioDailyResult dailyResult,
        ICashFlowScenarioResourceUsagePerActivity cashFlowActivityResourceUsage,
        IDictionary<DateTime, CashFlowScenarioDailyResult> resultsByDate)
    {
        DateTime previousDate = dailyResult.PeriodEndDate.AddDays(-1);
        CashFlowScenarioDailyResult? previousDateResult = resultsByDate.GetValueOrDefault(previousDate);

        if (previousDateResult == null)
        {
            return;
        }

        foreach (KeyValuePair<Guid, ResourceUsage> resourceUsage in previousDateResult
                     .GetResourceUsageForActivityId(cashFlowActivityResourceUsage.ActivityId)
                     .AccruedResourceUsageByScheduleItemId)
        {
            cashFlowActivityResourceUsage.AccruedResourceUsageByScheduleItemId
                .GetOrAdd(resourceUsage.Key, _ => new ResourceUsage())
                .AddQuantities(new[] { resourceUsage.Value }, 1m); // passing unultiplied resources to avoid double counting
        }
    }

    /// <summary>
    /// Escalation counterpart of AccumulatePreviousAccruedUsage: adds the previous exact day's
    /// accrued escalation for the same activity, resource by resource, and carries nothing when
    /// that day is missing.
    /// </summary>
    protected internal void AccumulatePreviousEscalationValue(
        ICashFlowScenarioDailyResult dailyResult,
        ICashFlowScenarioActivityEscalationValue activityEscalationValue,
        IDictionary<DateTime, CashFlowScenarioDailyResult> resultsByDate)
    {
        DateTime previousDate = dailyResult.PeriodEndDate.AddDays(-1);
        CashFlowScenarioDailyResult? previousDateResult = resultsByDate.GetValueOrDefault(previousDate);

        if (previousDateResult == null)
        {
            return;
        }

        foreach (KeyValuePair<Guid, decimal> escalationValue in previousDateResult
                     .GetEscalationValueForActivityId(activityEscalationValue.ActivityId)
                     .AccruedEscalationValueByResourceId)
        {
            if (!activityEscalationValue.AccruedEscalationValueByResourceId.ContainsKey(escalationValue.Key))
            {
                activityEscalationValue.AccruedEscalationValueByResourceId.Add(escalationValue.Key, 0m);
            }

            activityEscalationValue.AccruedEscalationValueByResourceId[escalationValue.Key] +=
                escalationValue.Value;
        }
    }

    /// <summary>
    /// Spreads schedule item income over the days between a progress claim and the date the income
    /// is received. Only items present in both resultToApplyIncome.IncomePerScheduleItem and
    /// incomePerScheduleItemId are accrued, and the amount used is the one from
    /// incomePerScheduleItemId.
    /// </summary>
    protected internal void AccrueResultIncome(
        IDictionary<DateTime, CashFlowScenarioDailyResult> cashFlowDailyResults,
        DateTime progressClaimDate,
        DateTime actualIncomeDate,
        ICashFlowScenarioDailyResult resultToApplyIncome,
        Dictionary<Guid, decimal> incomePerScheduleItemId)
    {
        // The comparison uses full DateTime values, while the day range below uses only the date
        // parts.
        bool dateIsSuspect = actualIncomeDate < progressClaimDate;

        // Example: a claim on 31 March received 30 April covers 31 March through 29 April with
        // positive income. A receipt on 25 March for a 31 March claim covers 26 to 31 March with
        // negated income. Equal dates give an empty range.
        DateTime minimumDate = progressClaimDate.Date > actualIncomeDate.Date
            ? actualIncomeDate.Date.AddDays(1).Date
            : progressClaimDate.Date;
        DateTime maximumDate = progressClaimDate.Date > actualIncomeDate.Date
            ? progressClaimDate.Date
            : actualIncomeDate.AddDays(-1).Date;

        foreach (KeyValuePair<Guid, decimal> incomePerScheduleItem in resultToApplyIncome.IncomePerScheduleItem)
        {
            // We use ScheduleItem earned day <> Actual days ratio so some invoiced days (actualIncomeDays) don't have corresponding cash result days
            // Hence we need to iterate to progress claim date instead.
            if (incomePerScheduleItemId.TryGetValue(incomePerScheduleItem.Key, out decimal incomeResult))
            {
                for (DateTime date = minimumDate; date <= maximumDate; date = date.AddDays(1))
                {
                    // Days missing in the range are created here, so the accrual always has
                    // somewhere to go.
                    CashFlowScenarioDailyResult dayResult = cashFlowDailyResults.GetOrAdd(date,
                        newResultDate => new CashFlowScenarioDailyResult(1,
                            newResultDate)); // Accrue the income up to the actual income date.
                    decimal normalisedIncome =
                        dateIsSuspect ? incomeResult * -1 : incomeResult; // -ve income for cash flow
                    // Added onto any existing accrual for the item, so overlapping claim windows
                    // add up on shared days.
                    dayResult.AccruedIncomePerScheduleItem[incomePerScheduleItem.Key] =
                        dayResult.AccruedIncomePerScheduleItem.GetValueOrDefault(incomePerScheduleItem.Key, 0) +
                        normalisedIncome;
                }
            }
        }
    }

    /// <summary>
    /// Same range and sign rules as AccrueResultIncome, but the days are resolved once and reused
    /// for every schedule item. Missing days are created through GetDailyResultForDate rather than
    /// the two-argument constructor.
    /// </summary>
    protected internal void AccrueResultIncomeNew(
        IDictionary<DateTime, CashFlowScenarioDailyResult> cashFlowDailyResults,
        DateTime progressClaimDate,
        DateTime actualIncomeDate,
        ICashFlowScenarioDailyResult resultToApplyIncome,
        Dictionary<Guid, decimal> incomePerScheduleItemId)
    {
        bool dateIsSuspect = actualIncomeDate < progressClaimDate;

        var minimumDate = GetMinimumAccrualDate(progressClaimDate, actualIncomeDate);
        DateTime maximumDate = GetMaximumAccrualDate(progressClaimDate, actualIncomeDate);

        ICashFlowScenarioDailyResult[] daysToAccrueIn = minimumDate.DateIterator(maximumDate)
            .Select(date => GetDailyResultForDate(
                cashFlowDailyResults, date)).ToArray();

        foreach (KeyValuePair<Guid, decimal> incomePerScheduleItem in resultToApplyIncome.IncomePerScheduleItem)
        {
            // We use ScheduleItem earned day <> Actual days ratio so some invoiced days (actualIncomeDays) don't
            // have corresponding cash result days Hence we need to iterate to progress claim date instead.
            if (incomePerScheduleItemId.TryGetValue(incomePerScheduleItem.Key, out decimal incomeResult))
            {
                decimal normalisedIncome =
                    dateIsSuspect ? incomeResult * -1 : incomeResult; // -ve income for cash flow
                ApplyAccruedIncomeForScheduleItem(daysToAccrueIn, incomePerScheduleItem.Key, normalisedIncome);
            }
        }
    }

    /// <summary>
    /// Upper end of the accrual range: the claim date when it falls after the receipt, otherwise
    /// the day before the receipt. Example: a claim on 31 March received 30 April gives 29 April.
    /// </summary>
    protected static DateTime GetMaximumAccrualDate(DateTime progressClaimDate, DateTime actualIncomeDate)
    {
        return progressClaimDate.Date > actualIncomeDate.Date
            ? progressClaimDate.Date
            : actualIncomeDate.AddDays(-1).Date;
    }

    /// <summary>
    /// Lower end of the accrual range: the day after the receipt when the receipt falls before the
    /// claim, otherwise the claim date. Example: a receipt on 25 March for a 31 March claim gives
    /// 26 March.
    /// </summary>
    protected static DateTime GetMinimumAccrualDate(DateTime progressClaimDate, DateTime actualIncomeDate)
    {
        return progressClaimDate.Date > actualIncomeDate.Date
            ? actualIncomeDate.Date.AddDays(1).Date
            : progressClaimDate.Date;
    }

    /// <summary>
    /// Advanced deferred income version of the accrual. Every entry in
    /// resultToApplyIncome.IncomePerAdvancedDeferredIncome is written to every day in the range,
    /// using the same range and sign rules as AccrueResultIncome.
    /// </summary>
    protected internal void AccrueResultAdvancedDeferredIncome(
        IDictionary<DateTime, CashFlowScenarioDailyResult> cashFlowDailyResults,
        DateTime progressClaimDate,
        DateTime actualIncomeDate,
        ICashFlowScenarioDailyResult resultToApplyIncome)
    {
        bool dateIsSuspect = actualIncomeDate < progressClaimDate;

        var minimumDate = progressClaimDate.Date > actualIncomeDate.Date
            ? actualIncomeDate.Date.AddDays(1).Date
            : progressClaimDate.Date;
        DateTime maximumDate = progressClaimDate.Date > actualIncomeDate.Date
            ? progressClaimDate.Date
            : actualIncomeDate.AddDays(-1).Date;

        foreach (ICashFlowScenarioDailyResult day in minimumDate.DateIterator(maximumDate)
                     .Select(date => GetDailyResultForDate(
                         cashFlowDailyResults, date)).ToArray())
        {
            foreach (KeyValuePair<Guid, decimal> keyValuePair in resultToApplyIncome.IncomePerAdvancedDeferredIncome)
            {
                decimal income = keyValuePair.Value;
                decimal normalisedIncome = dateIsSuspect ? income * -1 : income; // -ve income for cash flow
                // Assigns rather than adds, so a later accrual for the same id on the same day
                // replaces the earlier value.
                day.AccruedIncomePerAdvancedDeferredIncome[keyValuePair.Key] = normalisedIncome;
            }
        }
    }

    /// <summary>
    /// For each day, sums four sets of figures into per-resource-type totals: cost usage, accrued
    /// usage, escalation and accrued escalation. Usage is valued at quantity times calculated rate,
    /// while escalation figures are already amounts and are summed as they are.
    /// </summary>
    protected internal void GenerateResourceTypeTotals(IEnumerable<ICashFlowScenarioDailyResult> results,
        IDictionary<Guid, IResourceCalculationResult> calculatedResourceResults)
    {
        foreach (ICashFlowScenarioDailyResult result in results)
        {
            CalculateResourceTypeTotalsFromResourceUsage(result.SummarisedCostResourceUsage, result.ResourceTypeTotals,
                calculatedResourceResults);

            CalculateResourceTypeTotalsFromResourceUsage(result.SummarisedAccruedResourceUsage,
                result.AccruedResourceTypeTotals, calculatedResourceResults);

            // Escalation totals are summed across all activities of the day into one dictionary
            // per day.
            foreach (ICashFlowScenarioActivityEscalationValue activityEscalationValue in
                     result.EscalationValuePerActivity.Values)
            {
                CalculateResourceTypeTotalsFromResourceValues(activityEscalationValue.EscalationValueByResourceId,
                    result.EscalationResourceTypeTotals, calculatedResourceResults);

                CalculateResourceTypeTotalsFromResourceValues(
                    activityEscalationValue.AccruedEscalationValueByResourceId,
                    result.EscalationAccruedResourceTypeTotals, calculatedResourceResults);
            }
        }
    }

    /// <summary>
    /// Exact zeros are skipped, as are resources with no calculated result; the rest are added into
    /// their resource type's total.
    /// </summary>
    private static void CalculateResourceTypeTotalsFromResourceValues(
        IDictionary<Guid, decimal> valuesByResourceId,
        IDictionary<ResourceType, decimal> resourceTypeTotals,
        IDictionary<Guid, IResourceCalculationResult> calculatedResourceResults)
    {
        foreach (KeyValuePair<Guid, decimal> escalationValue in valuesByResourceId)
        {
            decimal value = escalationValue.Value;
            if (value == 0 ||
                !calculatedResourceResults.TryGetValue(escalationValue.Key,
                    out IResourceCalculationResult? resourceResult)) continue;

            if (resourceTypeTotals.TryGetValue(resourceResult.ResourceType,
                    out decimal existingCostForResource))
            {
                resourceTypeTotals[resourceResult.ResourceType] =
                    existingCostForResource + value;
            }
            else
            {
                resourceTypeTotals[resourceResult.ResourceType] = value;
            }
        }
    }

    /// <summary>
    /// Example: 2 units at a rate of 50 and 3 units at a rate of 50, both of the same type, total
    /// 250. Near-zero quantities and resources with no calculated result are skipped.
    /// </summary>
    private static void CalculateResourceTypeTotalsFromResourceUsage(
        ResourceUsage resourceUsage,
        IDictionary<ResourceType, decimal> resourceTypeTotals,
        IDictionary<Guid, IResourceCalculationResult> calculatedResourceResults)
    {
        foreach (KeyValuePair<Guid, decimal> resourceUsagePerResource in resourceUsage.ResourceQuantities)
        {
            decimal qty = resourceUsagePerResource.Value;
            if (qty.IsApproxZero() || !calculatedResourceResults.TryGetValue(resourceUsagePerResource.Key,
                                       out IResourceCalculationResult? resourceResult)) continue;

            decimal scheduleRelevantCostForResource = qty *
                                                      resourceResult.CalculatedRate;

            if (resourceTypeTotals.TryGetValue(resourceResult.ResourceType,
                    out decimal existingCostForResource))
            {
                resourceTypeTotals[resourceResult.ResourceType] =
                    existingCostForResource + scheduleRelevantCostForResource;
            }
            else
            {
                resourceTypeTotals[resourceResult.ResourceType] =
                    scheduleRelevantCostForResource;
            }
        }
    }

    /// <summary>
    /// Returns false when a claim date was found. Otherwise it records, against the scenario, a
    /// message holding the resolver's last progress claim date and returns true, so a caller can
    /// skip a cost that no claim would cover.
    /// </summary>
    protected bool CheckForCostsAfterLastProgressClaimDate(ICashFlowScenarioCalculationContext context,
        DateTime? potentialProgressClaimDate)
    {
        if (potentialProgressClaimDate.HasValue)
        {
            return false;
        }

        DateTime? lastProgressClaimDate = context.ProgressClaimDateResolver.GetLastProgressClaimDate(context.Scenario);

        context.ProjectMessages.Add(new CashFlowScenarioHasCostsAfterLastProgressClaimDateProjectMessage(
            context.Scenario.Id,
            context.Scenario.Name,
            lastProgressClaimDate));

        return true;
    }

    /// <summary>
    /// Looks the date up as an exact key, time part included, and otherwise adds a fresh result
    /// built for that date through the GetOrAdd extension; callers can therefore post to days that
    /// do not exist yet.
    /// </summary>
    protected ICashFlowScenarioDailyResult GetDailyResultForDate(
        IDictionary<DateTime, CashFlowScenarioDailyResult> cashFlowDailyResults,
        DateTime date)
    {
        return cashFlowDailyResults.GetOrAdd(date, _ => new CashFlowScenarioDailyResult(date));
    }

    /// <summary>
    /// Escalation counterpart of ItemDelayResourceUsage. The item is looked up among direct items
    /// first and among overhead items otherwise. The escalated value at paymentDate is then added
    /// to the day paymentDate plus costDelay and to today's accrued escalation.
    /// </summary>
    protected void ItemDelayEscalationValue(IActivity activity, Guid costScheduleItemId, Guid resourceId,
        ICashFlowScenarioDailyResult todaysResult,
        IDictionary<DateTime, CashFlowScenarioDailyResult> dailyResults, int costDelay, DateTime paymentDate,
        ICashFlowScenarioCalculationContext context)
    {
        Dictionary<DateTime, decimal>? escalatedValuesPerDate = context.DirectItemsById.ContainsKey(costScheduleItemId)
            ? context.DirectItemsById[costScheduleItemId]?.EscalationResult?.ItemTotalResourceEscalationValues
                ?.ResourceValuesPerDatePerId
                ?.GetValueOrDefault(resourceId)
            : context.OverheadItemsById.GetValueOrDefault(costScheduleItemId)?.EscalationResult
                ?.ItemTotalResourceEscalationValues?.ResourceValuesPerDatePerId
                ?.GetValueOrDefault(resourceId);

        // Returns with nothing posted when the item, its escalation result or the values for this
        // resource are missing at any level.
        if (escalatedValuesPerDate == null)
        {
            return;
        }

        // Payment dates with no escalated value add 0, though the day entries are still created
        // below.
        decimal initialEscalatedValue = escalatedValuesPerDate.GetValueOrDefault(paymentDate);

        DateTime dateToReceiveDelayedResults = paymentDate.AddDays(costDelay);
        ICashFlowScenarioActivityEscalationValue escalationValueForDate =
            GetDailyResultForDate(dailyResults, dateToReceiveDelayedResults).GetEscalationValueForActivityId(
                activity.Id);

        if (!escalationValueForDate.EscalationValueByResourceId.ContainsKey(resourceId))
        {
            escalationValueForDate.EscalationValueByResourceId.Add(resourceId, 0m);
        }

        escalationValueForDate.EscalationValueByResourceId[resourceId] += initialEscalatedValue;

        ICashFlowScenarioActivityEscalationValue escalationValueForToday =
            todaysResult.GetEscalationValueForActivityId(activity.Id);

        if (!escalationValueForToday.AccruedEscalationValueByResourceId.ContainsKey(resourceId))
        {
            escalationValueForToday.AccruedEscalationValueByResourceId.Add(resourceId, 0m);
        }

        escalationValueForToday.AccruedEscalationValueByResourceId[resourceId] += initialEscalatedValue;
    }

    /// <summary>
    /// Adds the same amount to every given day, treating a missing item entry as zero, so repeated
    /// calls for one item add up.
    /// </summary>
    protected static void ApplyAccruedIncomeForScheduleItem(ICashFlowScenarioDailyResult[] dailyResults,
        Guid scheduleItemId, decimal incomeToAccrue)
    {
        foreach (ICashFlowScenarioDailyResult day in dailyResults)
        {
            day.AccruedIncomePerScheduleItem[scheduleItemId] =
                day.AccruedIncomePerScheduleItem.GetValueOrDefault(scheduleItemId, 0) + incomeToAccrue;
        }
    }
}
