/*
 * Builds update requests that spread each selected activity's remaining quantity evenly over the
 * empty cells of the selection. Activities with no remaining quantity are skipped. Each other
 * activity takes its selected dates that have no value yet; on daily scenarios, non-working days
 * are dropped from that set. Each activity with at least one target cell yields one request, and a
 * single warning is raised after the loop if any non-working day was left out.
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
    public class DirectFillSelectionRequestGenerationStrategy : IUpdateQuantitiesRequestGenerationStrategy<DirectCostScheduleItemDataModel>
    {
        public UpdateQuantitiesRequestDtos[] GenerateRequests(
            CashFlowScenarioModel scenario, 
            IEnumerable<QuantitiesOverTimeItemViewModel<DirectCostScheduleItemDataModel>> selectedItems, 
            IEnumerable<DateTime> datesInSelection)
        {
            var requests = new List<UpdateQuantitiesRequestDtos>();

            var couldNotFillNonWorkingDays = false;

            foreach (var activity in selectedItems.Where(i => i.HasRemainingQuantity))
            {
                // Only cells whose date is in the selection and which hold no value are targets,
                // so existing values are never overwritten.
                var vacantItems = activity.Quantities.Where(q => datesInSelection.Contains(q.Key) && !q.Value.HasValue).ToArray();
                
                if (scenario.PeriodLength == CashFlowPeriodLength.Day)
                {
                    var workingDaysVacantItems = vacantItems
                        .Where(q => q.Key.IsWorkingDay(scenario.Calendar.WorkingDays, scenario.Calendar.GetNonWorkingDays())).ToArray();

                    // Comparing the counts before and after the working-day filter shows whether
                    // any empty selected cell fell on a non-working day.
                    if (vacantItems.Count() != workingDaysVacantItems.Count())
                    {
                        couldNotFillNonWorkingDays = true;
                    }

                    vacantItems = workingDaysVacantItems;
                }

                // An activity with no vacant working cell produces no request, so the division
                // below never divides by zero.
                if (vacantItems.Any())
                {
                    // Every target gets an equal share; for example, a remaining quantity of 10
                    // over 4 vacant cells puts 2.5 in each.
                    var quantityFactor = activity.RemainingQuantity / vacantItems.Count();

                    var dateTimes = vacantItems.Select(kvp => kvp.Key).ToArray();
                    var quantities = Enumerable.Repeat<decimal?>(quantityFactor, dateTimes.Length).ToArray();
                    
                    requests.Add(new UpdateQuantitiesRequestDtos(scenario.Id, activity.ActivityId, dateTimes, quantities));
                }
            }

            if (couldNotFillNonWorkingDays)
            {
                Alert.OfWarning("Fill Selection", "The selection contains non-working days, which were not filled.");
            }

            return requests.ToArray();
        }
    }
}
