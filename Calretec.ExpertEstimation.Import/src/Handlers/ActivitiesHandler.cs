/*
 * Imports a project's cash-flow setup into the result model, choosing one of two paths from
 * CashFlowInfo.PrgType. For "Q" it maps a single cash flow scenario and quantities over time from
 * the schedule items that have a line number. Otherwise it adds a uniquely named calendar and
 * builds one code per activity, using allocations parsed from each schedule item's Activity and
 * Djc arrays. It then adds a code set of those codes and sets one scenario whose activities point
 * at them. The shared state is result.Project: calendars and code sets are appended to, while
 * CashFlowScenarios is replaced outright. The calendar must exist before activities are built,
 * because finish dates are computed from its working days.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Import.Mappers;
using Calretec.ExpertEstimation.Import.Model;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Import.Handlers
{
    public class ActivitiesHandler : IHandler
    {
        private const string CalendarName = "Imported Calendar";
        private const string CodeSetName = "Cash Flow Activities";
        private const string CashFlowScenarioName = "Cash Flow Activities";
        private readonly IWorkdaysMapper _workdaysMapper;
        private readonly ICashFlowMapper _cashFlowMapper;
        private readonly IQuantitiesOverTimeMapper _quantitiesOverTimeMapper;
        /// <summary>
        /// Factory that turns a raw string into a parser; Parse returns nested object arrays. It is
        /// used here for schedule item Activity and Djc values and for project Delays.
        /// </summary>
        private readonly Func<string, IArrayParser> _arrayParser;
        public ActivitiesHandler(IWorkdaysMapper workdaysMapper, ICashFlowMapper cashFlowMapper, IQuantitiesOverTimeMapper quantitiesOverTimeMapper, Func<string, IArrayParser> arrayParser)
        {
            _workdaysMapper = workdaysMapper;
            _cashFlowMapper = cashFlowMapper;
            _quantitiesOverTimeMapper = quantitiesOverTimeMapper;
            _arrayParser = arrayParser;
        }

        /// <summary>
        /// Placement among the other handlers comes from HandlerOrder.Activities.
        /// </summary>
        public int Order => HandlerOrder.Activities;

        public void Handle(IVOProject voproject, ImportResult result)
        {
            if (voproject.CashFlowInfo.PrgType == "Q")
            {
                var scheduleItems = voproject.ScheduleItems.Where(i => !string.IsNullOrWhiteSpace(i.LineNo));

                // Any scenarios already on the project are replaced by this one-element array.
                result.Project.CashFlowScenarios = new[]
                {
                    _cashFlowMapper.Map(voproject.CashFlowInfo, voproject, result)
                };

                _quantitiesOverTimeMapper.Map(scheduleItems, result);
            }
            else
            {
                // Returns without changes when Activities is empty or every name is exactly
                // "{Duration}". The comparison here is untrimmed, unlike the trimmed filter used
                // when codes are built.
                if (!voproject.Activities.Any(a => a.ActName != "{Duration}"))
                    return;

                var calendar = CreateCalendar(voproject, result);

                CreateCodeSetAndCashFlowScenario(voproject, calendar, result);
            }
        }

        private CalendarExportModel CreateCalendar(IVOProject project, ImportResult result)
        {
            var id = Guid.NewGuid();

            // Lazy query over Calendars; ToUniqueString enumerates it before the new calendar is
            // added, so the new name is checked only against earlier calendars.
            IEnumerable<string> calendarNames = result.Project.CashFlowSettings.Calendars.Select(c => c.Name);

            var calendar = new CalendarExportModel
            {
                Id = id,
                Name = CalendarName.ToUniqueString(calendarNames, StringComparison.CurrentCultureIgnoreCase, " ({0})"),
                WorkingDays = _workdaysMapper.GetWorkdays(project.Workdays),
                NonWorkingDays = new NonWorkingDayExportModel[] { }
            };

            result.Project.CashFlowSettings.Calendars.Add(calendar);

            return calendar;
        }

        private void CreateCodeSetAndCashFlowScenario(IVOProject project, CalendarExportModel calendar, ImportResult result)
        {
            // Deferred query that drops zero-duration and "{Duration}" activities and sorts by
            // LineNo. It is enumerated twice, once for the codes and once by Zip. Both passes sort
            // the same source the same way, so position i in each refers to the same activity.
            var activities = from a in project.Activities
                             where a.ActDur != 0 && a.ActName.Trim() != "{Duration}"
                             orderby a.LineNo
                             select a;

            IDictionary<int, Allocations> allocations = GetAllocations(project);

            // Activities with no parsed allocations get an empty Allocations, so their code has
            // empty allocation collections rather than nulls.
            var codes = activities.Select(a => { var alloc = allocations.ContainsKey(a.ActId) ? allocations[a.ActId] : new Allocations(); return CreateCode(a, alloc); }).ToArray();

            var codeSet = CreateCodeSet(result, codes);


            // Zip pairs activities with codes by position only. It relies on the codes array
            // having been produced from the same ordered query.
            var activityCodePairs = activities.Zip(codes, (a, c) => new { Activity = a, Code = c });

            var uniqueId = 1;
            // ToArray forces every CreateActivity call to run now, so uniqueId has advanced before
            // it is passed on. For example, three activities get ids 1, 2 and 3, and uniqueId ends
            // at 4, which becomes NextUniqueActivityId.
            var cashflowActivities = activityCodePairs.Select(ac => CreateActivity(ref uniqueId, ac.Activity, ac.Code.Id, calendar)).ToArray();

            CreateCashFlowScenario(project, result, calendar, codeSet.Name, cashflowActivities, uniqueId);
        }

        private IDictionary<int, Allocations> GetAllocations(IVOProject project)
        {
            var allAllocations = new Dictionary<int, Allocations>();

            // Each parsed row holds the activity id at [0], a percentage from 0 to 100 at [1], and
            // an allocation type code at [2]. All three are expected as boxed decimals; for
            // example, 25 becomes 0.25. A boxed value of another numeric type makes the unboxing
            // cast throw InvalidCastException.
            Func<int, object[], Allocation> allocationMapper = (lineNumber, row) => new Allocation
            {
                LineNumber = lineNumber,
                ActivityId = (int)(decimal)row[0],
                Percent = (decimal)row[1] / 100,
                Type = GetCodeAllocationType((int)(decimal)row[2])
            };

            foreach (var scheduleItem in project.ScheduleItems)
            {
                // The schedule item line number comes from LineNo with "OH" removed, so "OH12"
                // gives 12. A non-numeric remainder makes Convert.ToInt32 throw. The query is
                // deferred and runs inside CreateScheduleItemAllocations.
                var scheduleItemAllocations = from object[] row in _arrayParser(scheduleItem.Activity).Parse()
                                              select allocationMapper(Convert.ToInt32(scheduleItem.LineNo.Replace("OH", "").Trim()),
                                              row);

                CreateScheduleItemAllocations(scheduleItem, allAllocations, scheduleItemAllocations);

                // Djc parses into cost estimate lines. Each line is an object array whose [0] is
                // its line number and whose [6] is a nested array of allocation rows in the same
                // layout as above.
                var costEstimateLines = _arrayParser(scheduleItem.Djc).Parse();

                for (var lineIndex = 0; lineIndex < costEstimateLines.Length; lineIndex++)
                {
                    var costEstimateLine = (object[])costEstimateLines[lineIndex];

                    var costEstimateLineAllocations = from object[] row in (object[])costEstimateLine[6]
                                                      select allocationMapper(Convert.ToInt32(costEstimateLine[0]), row);

                    CreateCostEstimateLineAllocations(scheduleItem, allAllocations, costEstimateLineAllocations);
                }
            }

            return allAllocations;
        }

        /// <summary>
        /// Files each allocation first under its activity id, then under its schedule item line
        /// number, in the direct or overhead map according to IsDirect. Repeated rows for the same
        /// line are appended, not merged; CreateCode later sums or lists them.
        /// </summary>
        private static void CreateScheduleItemAllocations(VOScheduleItem scheduleItem, IDictionary<int, Allocations> allAllocations, IEnumerable<Allocation> allocationsToAdd)
        {
            foreach (var allocation in allocationsToAdd)
            {
                if (!allAllocations.ContainsKey(allocation.ActivityId))
                {
                    allAllocations.Add(allocation.ActivityId, new Allocations());
                }

                var allocations = allAllocations[allocation.ActivityId];

                if (scheduleItem.IsDirect)
                {
                    if (!allocations.DirectCostScheduleItemAllocations.ContainsKey(allocation.LineNumber))
                    {
                        allocations.DirectCostScheduleItemAllocations.Add(allocation.LineNumber, new List<Allocation>());
                    }

                    allocations.DirectCostScheduleItemAllocations[allocation.LineNumber].Add(allocation);
                }
                else
                {
                    if (!allocations.OverheadCostScheduleItemAllocations.ContainsKey(allocation.LineNumber))
                    {
                        allocations.OverheadCostScheduleItemAllocations.Add(allocation.LineNumber, new List<Allocation>());
                    }

                    allocations.OverheadCostScheduleItemAllocations[allocation.LineNumber].Add(allocation);
                }

            }
        }

        /// <summary>
        /// Here the map key is the schedule item line number, and each stored Allocation's
        /// LineNumber is the cost estimate line number.
        /// </summary>
        private static void CreateCostEstimateLineAllocations(VOScheduleItem scheduleItem, IDictionary<int, Allocations> allAllocations, IEnumerable<Allocation> allocationsToAdd)
        {
            foreach (var costEstimateLineAllocation in allocationsToAdd)
            {
                if (!allAllocations.ContainsKey(costEstimateLineAllocation.ActivityId))
                {
                    allAllocations.Add(costEstimateLineAllocation.ActivityId, new Allocations());
                }

                var allocations = allAllocations[costEstimateLineAllocation.ActivityId];

                // Recomputed for every allocation from the same LineNo parse used in
                // GetAllocations.
                var scheduleItemLineNumber = Convert.ToInt32(scheduleItem.LineNo.Replace("OH", "").Trim());

                if (scheduleItem.IsDirect)
                {
                    if (!allocations.DirectCostEstimateLineAllocations.ContainsKey(scheduleItemLineNumber))
                    {
                        allocations.DirectCostEstimateLineAllocations.Add(scheduleItemLineNumber, new List<Allocation>());
                    }

                    if (!allAllocations.Any(a => a.Value.DirectCostEstimateLineAllocations.Any(b => b.Key == scheduleItemLineNumber && b.Value.Any(c => c.LineNumber == costEstimateLineAllocation.LineNumber))))
                    {
                        allocations.DirectCostEstimateLineAllocations[scheduleItemLineNumber].Add(costEstimateLineAllocation);
                    }
                }
                else
                {
                    if (!allocations.OverheadCostEstimateLineAllocations.ContainsKey(scheduleItemLineNumber))
                    {
                        allocations.OverheadCostEstimateLineAllocations.Add(scheduleItemLineNumber, new List<Allocation>());
                    }

                    // Same first-wins rule across all activities, applied to overhead schedule
                    // items.
                    if (!allAllocations.Any(a => a.Value.OverheadCostEstimateLineAllocations.Any(b => b.Key == scheduleItemLineNumber && b.Value.Any(c => c.LineNumber == costEstimateLineAllocation.LineNumber))))
                    {
                        allocations.OverheadCostEstimateLineAllocations[scheduleItemLineNumber].Add(costEstimateLineAllocation);
                    }
                }
            }
        }

        /// <summary>
        /// Per-activity holder of four maps, each keyed by schedule item line number. The
        /// constructor creates them all, so callers can index into them without null checks.
        /// </summary>
        private class Allocations
        {
            public Allocations()
            {
                DirectCostScheduleItemAllocations = new Dictionary<int, List<Allocation>>();
                OverheadCostScheduleItemAllocations = new Dictionary<int, List<Allocation>>();
                DirectCostEstimateLineAllocations = new Dictionary<int, List<Allocation>>();
                OverheadCostEstimateLineAllocations = new Dictionary<int, List<Allocation>>();
            }

            public Dictionary<int, List<Allocation>> DirectCostScheduleItemAllocations { get; private set; }

            public Dictionary<int, List<Allocation>> OverheadCostScheduleItemAllocations { get; private set; }

            public Dictionary<int, List<Allocation>> DirectCostEstimateLineAllocations { get; private set; }

            public Dictionary<int, List<Allocation>> OverheadCostEstimateLineAllocations { get; private set; }
        }

        private CodeSetExportModel CreateCodeSet(ImportResult result, CodeExportModel[] codes)
        {
            // Existing code sets are copied into a list and written back as a new array with the
            // new set appended at the end.
            var codeSets = new List<CodeSetExportModel>(result.Project.CodeSets);
            // Lazy over the list, so it is read by ToUniqueString before the new set is added.
            var existingNames = codeSets.Select(cs => cs.Name);

            var name = CodeSetName.ToUniqueString(existingNames, StringComparison.CurrentCultureIgnoreCase, " ({0})");

            var codeSet = new CodeSetExportModel
            {
                Id = Guid.NewGuid(),
                Name = name,
                Items = codes
            };

            codeSets.Add(codeSet);

            result.Project.CodeSets = codeSets.ToArray();

            return codeSet;
        }

        private CodeExportModel CreateCode(VOActivity activity, Allocations allocations)
        {
            // Flattens all direct schedule item allocations of the activity, one export entry per
            // parsed row, each with a fresh Guid.
            var directAllocations = from alloc in allocations.DirectCostScheduleItemAllocations.SelectMany(alloc => alloc.Value)
                                    select new CodeDirectScheduleItemAllocationExportModel
                                    {
                                        Id = Guid.NewGuid(),
                                        ScheduleItemLineNumber = alloc.LineNumber,
                                        AllocatedPercentage = alloc.Percent,
                                        AllocationType = alloc.Type
                                    };

            // Each entry keeps the schedule item line from the map key and the cost estimate line
            // from the allocation. The percentage is not carried into this model.
            var directCostEstimateLineAllocations = from alloc in allocations.DirectCostEstimateLineAllocations.SelectMany(alloc => alloc.Value.Select(ceAlloc => new CodeDirectScheduleCostEstimateLineAllocationExportModel
                                                    {
                                                        ScheduleItemLineNumber =
                                                            alloc.Key,
                                                        CostEstimateLineNumber
                                                            =
                                                            ceAlloc.LineNumber,
                                                        AllocationType =
                                                            ceAlloc.Type
                                                    }))
                                                    select alloc;

            var overheadAllocations = from alloc in allocations.OverheadCostScheduleItemAllocations
                                      select new
                                      {
                                          CostScheduleLineNumber = alloc.Key,
                                          Percentage = alloc.Value.Sum(a => a.Percent)
                                      };

            return new CodeExportModel
            {
                Id = Guid.NewGuid(),
                Name = activity.ActName,
                Description = activity.ActDesc,
                ResourceIds = new Guid[] { },
                DirectScheduleItemAllocations = directAllocations.ToArray(),
                DirectCostScheduleCostEstimateLines = directCostEstimateLineAllocations.ToArray(),
                OverheadCostScheduleItems = overheadAllocations.ToDictionary(kvp => kvp.CostScheduleLineNumber, kvp => kvp.Percentage),
                OverheadCostScheduleCostEstimateLines = allocations.OverheadCostEstimateLineAllocations.ToDictionary(kvp => kvp.Key, kvp => new List<int>(kvp.Value.Select(a => a.LineNumber)))
            };

        }

        private void CreateCashFlowScenario(IVOProject project, ImportResult result, CalendarExportModel calendar, string codeSetName, IEnumerable<ActivityExportModel> activities, int nextUniqueId)
        {
            // Non-decimal entries are dropped by OfType. Indexes 0 to 3 then feed the Labour,
            // Plant, Material and Subcontract lags, and index 4 is the income delay. With fewer
            // than five decimals, an index access throws IndexOutOfRangeException.
            var delays = _arrayParser(project.Delays).Parse().OfType<decimal>().ToArray();
            // Only top-level folders (ParentId empty) are looked up, by name. Duplicate names make
            // ToDictionary throw, and a missing resource-type folder makes the indexers below
            // throw KeyNotFoundException.
            var resourceFolders = result.Project.ResourceSchedule.ResourceFolders.Where(i => i.ParentId == Guid.Empty).ToDictionary(i => i.Name, i => i.Id);

            var resourceCosts = new List<CostPaymentLagItemExportModel>
            {
                new CostPaymentLagItemExportModel
                {
                    // The decimal delay is truncated toward zero when cast to int.
                    CostDelay = (int) delays[0],
                    IsInheriting = false,
                    Id = resourceFolders[ResourceType.Labour.ToString()]
                },
                new CostPaymentLagItemExportModel
                {
                    CostDelay = (int) delays[1],
                    IsInheriting = false,
                    Id = resourceFolders[ResourceType.Plant.ToString()]
                },
                new CostPaymentLagItemExportModel
                {
                    CostDelay = (int) delays[2],
                    IsInheriting = false,
                    Id = resourceFolders[ResourceType.Material.ToString()]
                },
                new CostPaymentLagItemExportModel
                {
                    CostDelay = (int) delays[3],
                    IsInheriting = false,
                    Id = resourceFolders[ResourceType.Subcontract.ToString()]
                }
            };

            // Per-resource lags are added only for resources with a nonzero default delay.
            var resourcesWithDelays = project.Resources.Where(r => r.DefDelay != 0).ToArray();
            // Resource names must be unique here or ToDictionary throws.
            var resourceIdsByName = result.Project.ResourceSchedule.Resources.ToDictionary(i => i.Name, i => i.Id);

            // Resources whose name has no imported counterpart are silently skipped.
            resourceCosts.AddRange(resourcesWithDelays.Where(r => resourceIdsByName.ContainsKey(r.ResName)).Select(r => new CostPaymentLagItemExportModel
            {
                Id = resourceIdsByName[r.ResName],
                IsInheriting = false,
                CostDelay = r.DefDelay
            }));

            var scenarioOptions = new CashFlowScenarioOptionsExportModel
            {
                CalendarId = calendar.Id,
                CostPaymentLagItems = resourceCosts.ToArray(),
                IncomeDelay = (int)delays[4],
                CostPaymentProcessingItems = new CostPaymentProcessingItemExportModel[] { },
                EscalationOptions = _cashFlowMapper.MapEscalationOptions(project, result, resourceFolders)
            };

            // All activities are built as flat entries with no children or predecessors;
            // NextUniqueActivityId continues after the last id assigned.
            var cashFlowScenario = new CashFlowScenarioExportModel
            {
                NextUniqueActivityId = nextUniqueId,
                Name = CashFlowScenarioName,
                ActivitySource = ActivitySource.CodeSet,
                CodeSetName = codeSetName,
                IsActive = true,
                Activities = activities.ToArray(),
                ScenarioOptions = scenarioOptions
            };

            // Replaces any scenarios already on the project.
            result.Project.CashFlowScenarios = new[] { cashFlowScenario };
        }

        /// <summary>
        /// Assigns the current id and increments the caller's counter through ref, so consecutive
        /// calls number activities sequentially.
        /// </summary>
        private ActivityExportModel CreateActivity(ref int uniqueId, VOActivity activity, Guid codeId, CalendarExportModel calendar)
        {
            return new ActivityExportModel
            {
                UniqueId = uniqueId++,
                ActivityNumber = activity.LineNo,
                Name = activity.ActName,
                ActivityType = ActivityType.Activity,
                StartDate = activity.ActStDat,
                FinishDate = GetActivityFinishDate(activity, calendar),
                CodeId = codeId,
                Children = new ActivityExportModel[] { },
                Predecessors = new string[] { },
                DirectCostAllocations = new Dictionary<int, decimal>(0),
                OverheadCostAllocations = new Dictionary<int, decimal>(0)
            };
        }

        /// <summary>
        /// Duration units come from ActDurTy, trimmed and upper-cased, so " w" also means weeks. A
        /// null ActDurTy throws NullReferenceException.
        /// </summary>
        private static DateTime GetActivityFinishDate(VOActivity activity, CalendarExportModel calendar)
        {
            DateTime finishDate;

            switch (activity.ActDurTy.Trim().ToUpper())
            {
                case "W":
                    // Weeks become calendar days with truncation; for example, 2.5 weeks gives 7 ×
                    // 2.5 = 17.5, so the finish is 17 days later.
                    finishDate = activity.ActStDat.AddDays((int)(7 * activity.ActDur));
                    break;

                case "M":
                    // Fractional months are truncated, so 1.9 adds one month.
                    finishDate = activity.ActStDat.AddMonths((int)activity.ActDur);
                    break;

                default:
                    // Any other unit counts working days from the calendar's working days and
                    // non-working days.
                    finishDate = activity.ActStDat.GetLastWorkingDate((int)activity.ActDur, calendar.WorkingDays, calendar.GetNonWorkingDays());
                    break;
            }

            return finishDate;
        }

        /// <summary>
        /// Maps row codes 1, 2 and 3 to cost-and-income, cost and income. Any other value throws,
        /// which aborts the whole GetAllocations pass.
        /// </summary>
        private static CodeAllocationType GetCodeAllocationType(int code)
        {
            switch (code)
            {
                case 1:
                    return CodeAllocationType.CostAndIncome;

                case 2:
                    return CodeAllocationType.Cost;

                case 3:
                    return CodeAllocationType.Income;

                default:
                    throw new ArgumentException("Unexpected CodeAllocationType");
            }
        }
    }
}
