/*
 * Builds the activity tree of the project's first cash-flow scenario from schedule items. Map
 * splits the items by IsDirect and passes each group through MapActivities, which turns each item
 * that has a quantity and QtyTime data into a leaf activity holding one quantity per period. A
 * non-empty group is then wrapped in a Direct Costs or Overhead Costs root. Activity numbers and
 * unique ids are counters shared by reference across both passes, and the next free id is stored
 * on the scenario at the end. The scenario's StartDate, FinishDate and PeriodLength must all have
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public class QuantitiesOverTimeMapper : IQuantitiesOverTimeMapper
    {
        private readonly Func<string, IArrayParser> _arrayParser;

        public QuantitiesOverTimeMapper(Func<string, IArrayParser> arrayParser)
        {
            _arrayParser = arrayParser;
        }

        public void Map(IEnumerable<VOScheduleItem> costScheduleItems, ImportResult result)
        {
            var cashFlowScenario = result.Project.CashFlowScenarios[0];
            var activities = new List<ActivityExportModel>(2);
            // Worked numbering: the direct root takes unique id 1 and activity number 1, and two
            // direct children get ids 2 and 3 and numbers 2 and 3. The overhead root then takes id
            // 4 and number 4, and its children continue from 5. A root's id is reserved even when
            // its group yields no activities and the root is left out.
            var rootActivityNumber = 1;
            // Holds 1 for the direct root while rootActivityNumber is advanced by the children.
            var currentActivityNumber = rootActivityNumber;
            var currentId = 1;
            var directCostRootUniqueId = currentId++;
            var directCostActivities = this.MapActivities(cashFlowScenario, costScheduleItems.Where(csi => csi.IsDirect), true, ref rootActivityNumber, ref currentId);

            if (directCostActivities.Any())
            {
                activities.Add(new ActivityExportModel
                {
                    UniqueId = directCostRootUniqueId,
                    ActivityNumber = currentActivityNumber,
                    Name = "Direct Costs",
                    ActivityType = Enums.ActivityType.DirectCosts,
                    StartDate = cashFlowScenario.StartDate.Value,
                    FinishDate = cashFlowScenario.FinishDate.Value,
                    Quantities = new Dictionary<DateTime, decimal?>(),
                    Children = directCostActivities,
                    Predecessors = new string[0],
                    DirectCostAllocations = new Dictionary<int, decimal>(),
                    OverheadCostAllocations = new Dictionary<int, decimal>()
                });
            }

            var overheadCostRootActivityNumber = ++rootActivityNumber;
            var overheadCostRootUniqueId = currentId++;
            var overheadCostActivities = this.MapActivities(cashFlowScenario, costScheduleItems.Where(csi => !csi.IsDirect), false, ref rootActivityNumber, ref currentId);

            if (overheadCostActivities.Any())
            {
                activities.Add(new ActivityExportModel
                {
                    UniqueId = overheadCostRootUniqueId,
                    ActivityNumber = overheadCostRootActivityNumber,
                    Name = "Overhead Costs",
                    ActivityType = Enums.ActivityType.OverheadCosts,
                    StartDate = cashFlowScenario.StartDate.Value,
                    FinishDate = cashFlowScenario.FinishDate.Value,
                    Quantities = new Dictionary<DateTime, decimal?>(),
                    Children = overheadCostActivities,
                    Predecessors = new string[0],
                    DirectCostAllocations = new Dictionary<int, decimal>(),
                    OverheadCostAllocations = new Dictionary<int, decimal>()
                });
            }

            // Replaces any existing activities; with no qualifying items this is an empty array.
            cashFlowScenario.Activities = activities.ToArray();
            cashFlowScenario.NextUniqueActivityId = currentId;
        }

        private ActivityExportModel[] MapActivities(CashFlowScenarioExportModel scenario, IEnumerable<VOScheduleItem> costScheduleItems, bool isDirect, ref int activityNumber, ref int uniqueId)
        {
            var coststreamActivities = new List<ActivityExportModel>();

            foreach (var scheduleItem in costScheduleItems)
            {
                // Items with zero quantity or blank QtyTime are skipped and use up no activity
                // number or unique id.
                if (scheduleItem.Qty == 0 || scheduleItem.QtyTime.IsNullOrWhiteSpace())
                {
                    continue;
                }

                // Every period start from scenario start to finish becomes a key with a null
                // quantity, so periods without data stay null.
                var qtyOverTimeCoststream = GenerateActivityStartDates(scenario.StartDate.Value, scenario.FinishDate.Value, scenario.PeriodLength.Value)
                    .ToDictionary<DateTime, DateTime, decimal?>(d => d, d => null);

                // Each parsed row holds a period end date in column 0 and a quantity in column 1.
                // The day after the end date goes through AddCashFlowPeriod with the scenario
                // period length to produce the key matched below.
                foreach (var row in _arrayParser(scheduleItem.QtyTime).Parse().Cast<object[]>()
                    .Select(row => new { row, periodEndDate = ((DateTime)row[0]).AddDays(1) })
                    .Select(a => new { Date = a.periodEndDate.AddCashFlowPeriod(scenario.PeriodLength.Value, true), Value = (decimal?)a.row[1] }))
                {
                    // Rows whose date matches no generated period start are dropped.
                    if (qtyOverTimeCoststream.ContainsKey(row.Date))
                    {
                        qtyOverTimeCoststream[row.Date] = row.Value;
                    }
                }

                var activity = new ActivityExportModel
                {
                    UniqueId = uniqueId++,
                    ActivityNumber = ++activityNumber,
                    ActivityType = Enums.ActivityType.Activity,
                    Name = scheduleItem.Descript,
                    StartDate = scenario.StartDate.Value,
                    FinishDate = scenario.FinishDate.Value,
                    Quantities = qtyOverTimeCoststream,
                    Children = new ActivityExportModel[]{},
                    Predecessors = new string[]{},
                    DirectCostAllocations = new Dictionary<int, decimal>(),
                    OverheadCostAllocations = new Dictionary<int, decimal>() 
                };

                // The line number with any OH marker removed becomes the allocation key, so "OH
                // 12" gives 12. Text that is not an integer makes int.Parse throw. The whole
                // quantity (1.0) goes to that line in the direct or overhead table, chosen by
                // isDirect.
                var costLineNumber = int.Parse(scheduleItem.LineNo.Replace("OH", "").Trim());
                (isDirect ? activity.DirectCostAllocations : activity.OverheadCostAllocations).Add(costLineNumber, 1.0m);

                coststreamActivities.Add(activity);
            }

            return coststreamActivities.ToArray();
        }

        private static IEnumerable<DateTime> GenerateActivityStartDates(DateTime startDate, DateTime finishDate, Enums.CashFlowPeriodLength periodLength)
        {
            // Dates run from startDate up to and including finishDate; equal dates yield exactly
            // one, and a later startDate yields none.
            while (startDate <= finishDate)
            {
                yield return startDate;
                startDate = startDate.AddCashFlowPeriod(periodLength, false);
            }
        }
    }
}
