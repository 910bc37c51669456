/*
 * Builds update requests that repeat a selected cell's value in later cells until the activity's
 * remaining quantity is used up. For each activity with remaining quantity, the first selected
 * cell that holds a value sets the step. Negative steps are skipped and reported in one warning.
 * Later dates are walked in ascending order, on daily scenarios only working days, and the step is
 * added to whatever each cell already holds.
 */
using Calretec.ExpertEstimation.Client.Models.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.Dtos.Activities;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.CashFlow.QuantitiesOverTime.Strategies
{
    public class DirectFillToRightRequestGenerationStrategy : IUpdateQuantitiesRequestGenerationStrategy<DirectCostScheduleItemDataModel>
    {
        public UpdateQuantitiesRequestDtos[] GenerateRequests(CashFlowScenarioModel scenario, IEnumerable<QuantitiesOverTimeItemViewModel<DirectCostScheduleItemDataModel>> selectedItems, IEnumerable<DateTime> datesInSelection)
        {
            var requests = new List<UpdateQuantitiesRequestDtos>();
            var negativeQuantities = false;

            foreach (var activity in selectedItems.Where(i => i.HasRemainingQuantity))
            {
                var selectedQuantities = activity.Quantities.Where(q => datesInSelection.Contains(q.Key) && q.Value.HasValue).ToArray();

                // Activities with no valued cell inside the selection produce no request.
                if (!selectedQuantities.Any()) continue;

                // The step comes from the first valued selected cell in the activity's own
                // quantity order; any further selected values are ignored.
                var selectedQuantity = selectedQuantities.First();
                var selectedValue = selectedQuantity.Value.GetValueOrDefault();

                if (selectedValue < 0)
                {
                    negativeQuantities = true;
                    continue;
                }

                var pendingQuantity = activity.RemainingQuantity;

                // Sorting before SkipWhile drops every date up to and including the selected one,
                // leaving only the cells to its right.
                var fillingDates = activity.Quantities.OrderBy(kvp => kvp.Key).SkipWhile(kvp => kvp.Key <= selectedQuantity.Key);

                if (scenario.PeriodLength == CashFlowPeriodLength.Day)
                {
                    fillingDates = fillingDates.Where(kvp => kvp.Key.IsWorkingDay(scenario.Calendar.WorkingDays, scenario.Calendar.GetNonWorkingDays()));
                }

                var dates = new List<DateTime>();
                var quantities = new List<decimal?>();

                foreach (var date in fillingDates)
                {
                    // Whole steps are added until what is left fits in one step; the rest goes
                    // into the next cell and the walk stops. For example, remaining 10 with step 4
                    // adds 4, 4, then 2 to three cells. If the dates run out first, the unplaced
                    // amount is simply not written.
                    if (pendingQuantity <= selectedValue)
                    {
                        dates.Add(date.Key);
                        quantities.Add((date.Value ?? 0) + pendingQuantity);
                        break;
                    }

                    dates.Add(date.Key);
                    quantities.Add((date.Value ?? 0) + selectedValue);
                    pendingQuantity -= selectedValue;
                }

                // A request is added even when no later dates exist, in which case its arrays are
                // empty.
                requests.Add(new UpdateQuantitiesRequestDtos(scenario.Id, activity.ActivityId, dates.ToArray(), quantities.ToArray()));
            }

            if(negativeQuantities)
            {
                Alert.OfWarning("Fill To Right", "Some of the selected cells have negative values and were not processed.");
            }
            return requests.ToArray();
        }
    }
}
