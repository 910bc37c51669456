/*
 * Builds and maintains the activity trees of a project's cash flow scenarios. Activities come from
 * three sources: direct and overhead cost schedule items, the codes of a code set, or DTOs
 * re-inserted with their original ids. Each public entry point loads the project's scenario
 * aggregate with GetForWrite and the inherited UnitOfWork, builds Activity objects that carry an
 * ActivityNumber (display order) and a per-scenario unique id, and then hands them to the scenario
 * or to a parent activity. Before an activity is inserted, the numbers of existing activities are
 * shifted with ActivityHelper to free its slot. Importing also creates a new code set, and its
 * predecessor strings are checked against a shared regex before any activity is added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ImportExport;
using Calretec.ExpertEstimation.Dtos.Activities;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.Models;
using Calretec.ExpertEstimation.WebServices.Cashflow;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    /// <summary>
    /// Every write path loads aggregates through GetForWrite with the UnitOfWork given to the base
    /// class. Read-only checks use GetForRead instead.
    /// </summary>
    public class CashFlowCreationDomainService : DomainServiceThatWritesAggregates, ICashFlowCreationDomainService
    {
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly ICashFlowScenarioImportExportDomainService _importExportDomainService;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IProjectRepository _projectRepository;

        /// <summary>
        /// One compiled instance is shared by all calls. ValidatePredecessors reads the named
        /// groups "Task" and "Relationship" from its matches, so the pattern in CommonConstants
        /// must define both.
        /// </summary>
        private static Regex ActivityPredecessorRegex = new Regex(
            CommonConstants.ActivityPredecessorRegex,
            RegexOptions.Compiled);

        public CashFlowCreationDomainService(
            ICashFlowScenariosRepository cashFlowScenariosRepository,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IProjectRepository projectRepository,
            ICodeSetRepository codeSetRepository,
            ICashFlowScenarioImportExportDomainService importExportDomainService,
            IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _projectRepository = projectRepository;
            _codeSetRepository = codeSetRepository;
            _importExportDomainService = importExportDomainService;
        }

        #region Service Interface

        /// <summary>
        /// Creates an empty scenario on the project's aggregate and then fills it from the chosen
        /// source. Cost schedule sources produce Direct Costs and Overhead Costs group activities.
        /// Code set sources produce one activity per code.
        /// </summary>
        public CreateScenarioResponse CreateScenario(Guid projectId, CreateScenarioRequest request)
        {
            // Code sets can only feed scheduled activities, because the quantities-over-time
            // builder below works only from cost schedule items.
            var isInvalidRequest = request.ActivitySource == ActivitySource.CodeSet &&
                                   request.CalculationMethod == CashFlowCalculationMethod.QuantitiesOverTime;

            if (isInvalidRequest)
            {
                throw new ExpertEstimationException($"[CFCDS] Invalid Request: {request.ActivitySource.ToDescription()} based Cash Flow Scenarios can not be {request.CalculationMethod.ToDescription()}");
            }

            var cashFlowScenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork);

            // A null options DTO stays null and reaches the aggregate as null.
            var options = GetCashFlowScenarioOptions(request.Options);

            // The code set id is forwarded only for code set sources, so a code set id sent with a
            // cost schedule request is dropped.
            var scenario = cashFlowScenarios.CreateScenario(
                request.Name,
                request.Description,
                request.CalendarId,
                options,
                request.CalculationMethod,
                request.StartDate,
                request.FinishDate,
                request.PeriodLength,
                request.ActivitySource == ActivitySource.CodeSet
                    ? request.CodeSetId
                    : null);

            switch (request.ActivitySource)
            {
                case ActivitySource.CostSchedule:
                    // The dates and period length are needed only by the quantities-over-time
                    // path, which throws if any of them is null.
                    CreateActivitiesFromCostSchedule(projectId, scenario, request.CalculationMethod, request.StartDate, request.FinishDate, request.PeriodLength);
                    break;
                case ActivitySource.CodeSet:
                    // If a code set request has no CodeSetId, Nullable.Value throws
                    // InvalidOperationException here.
                    CreateActivitiesFromCodeSetId(projectId, scenario, request.CodeSetId.Value);
                    break;
                default:
                    // By the time this is reached, the scenario has already been created on the
                    // aggregate above.
                    throw new ArgumentException("Unexpected ActivitySource encountered");
            }

            return new CreateScenarioResponse
            {
                CashFlowScenario = new CashFlowScenarioDto(scenario)
            };
        }

        /// <summary>
        /// Rebuilds whole scenarios from DTOs, keeping each scenario's Id and each activity's Id.
        /// The per-scenario unique activity ids are renumbered from 1.
        /// </summary>
        public ReinsertScenariosResponse ReInsertScenarios(Guid projectId, List<CashFlowScenarioDto> dtos)
        {
            var cashFlowScenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork);

            var reinsertedIds = new List<Guid>(dtos.Count);
            foreach (var dto in dtos)
            {
                // The counter restarts for every scenario. RecreateActivityTree numbers children
                // before their parent, depth first, so a root with two children gets ids 1 and 2
                // for the children and 3 for the root. The counter then ends at 4, and that value
                // is passed to the scenario as its next free id.
                var nextUniquId = 1;
                var activities = RecreateActivityTree(ref nextUniquId, dto.Activities);

                var options = GetCashFlowScenarioOptions(dto.ScenarioOptions);

                // Setting Id after construction keeps the identity the scenario had before, so
                // callers can match the returned ids to their DTOs.
                var scenario = new CashFlowScenario(
                    nextUniquId,
                    dto.Name,
                    dto.Description,
                    false,
                    options,
                    activities,
                    dto.ActivitySource,
                    dto.CodeSetId,
                    dto.CalculationMethod,
                    dto.StartDate,
                    dto.FinishDate,
                    dto.PeriodLength)
                {
                    Id = dto.Id
                };


                cashFlowScenarios.AddScenario(scenario);

                reinsertedIds.Add(scenario.Id);
            }

            // The returned ids are in the same order as the input DTOs.
            return new ReinsertScenariosResponse
            {
                ReinsertedScenarioIds = reinsertedIds.ToList()
            };
        }

        /// <summary>
        /// Maps the options DTO onto domain value objects. A null DTO gives null. Each nested
        /// collection must be non-null, because Enumerable.Select throws ArgumentNullException on a
        /// null source.
        /// </summary>
        private static CashFlowScenarioOptions GetCashFlowScenarioOptions(CashFlowScenarioOptionsDto options)
        {
            if (options == null)
            {
                return null;
            }

            // Each collection is materialised with ToArray, so the domain objects do not depend on
            // the DTO's lazy sequences.
            var dates = options.ProgressClaimDates.Select(pcd => new ProgressClaimDate(pcd.Date, pcd.Comment)).ToArray();
            var deferredCosts =
                options.AdvancedDeferredCosts.Select(adc => new AdvancedDeferredCost(adc.Id, adc.Date, adc.Description, adc.Value)).ToArray();
            var deferredIncome = options.AdvancedDeferredIncome
                .Select(adi => new AdvancedDeferredIncome(adi.Id, adi.Date, adi.Description, adi.Value, adi.CalculationMethod, adi.PercentageOfContractValue, adi.CumulativeValue)).ToArray();

            var costPaymentProcessingItems = options.CostPaymentProcessingItems
                .Select(cpp => new CostPaymentProcessingItem(cpp.Id, cpp.AccrualType, cpp.Days, cpp.Reference, cpp.Period, cpp.StartDate, cpp.IsInheriting)).ToArray();

            var costPaymentLagItems = options.CostPaymentLagItems
                .Select(cpl => new CostPaymentLagItem(cpl.Id, cpl.IsInheriting, cpl.CostDelay)).ToArray();

            // Escalation is held at two levels. Per resource node there is a list of dated percent
            // changes. Per code set there is an allocation type and an allocated code id.
            var escalationOptions = new CashFlowScenarioEscalationOptions(
                options.EscalationOptions.IsEscalationEnabled,
                options.EscalationOptions.IsEscalationIncludedInSellValues,
                options.EscalationOptions.ResourceNodeEscalationOptions.Select(i => new CashFlowScenarioResourceNodeEscalationOptions(
                    i.Id,
                    i.IsInheritingOptions,
                    i.EscalationValues.Select(e => new CashFlowScenarioResourceTypeEscalationOption(
                        e.Date,
                        e.PercentChange,
                        e.Comment)).ToArray())).ToArray(),
                options.EscalationOptions.CodeSetEscalationOptions.Select(c => new CashFlowScenarioCodeSetEscalationOptions(c.CodeSetId, c.EscalationAllocationType, c.AllocatedCodeId)).ToArray());

            return new CashFlowScenarioOptions(options.CalendarId, options.IncomeDelay, options.ProgressClaimFrequency, dates, deferredCosts, deferredIncome,
                options.AdvancedDeferredIncomeProcessingMethod, costPaymentProcessingItems, costPaymentLagItems, escalationOptions);
        }

        /// <summary>
        /// Inserts activity subtrees into existing scenarios, choosing final activity numbers so
        /// that they fit around the activities already present. It returns the ids of the inserted
        /// roots.
        /// </summary>
        public Guid[] ReinsertActivities(Guid projectId, List<ReinsertActivityDto> dtos)
        {
            // A null or empty list returns at once without loading the aggregate.
            if (dtos.IsNullOrEmpty())
            {
                return Array.Empty<Guid>();
            }

            var scenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork);
            var reinsertedIds = new List<Guid>(dtos.Count);
            // DTOs are handled in ascending ActivityNumber order, so each insertion sees the
            // renumbering done by the earlier ones.
            foreach (var dto in dtos.OrderBy(dto => dto.ActivityNumber))
            {
                // A DTO whose scenario is not found is skipped silently. SingleOrDefault throws if
                // two scenarios share the id.
                var scenario = scenarios.Scenarios.SingleOrDefault(s => s.Id == dto.ScenarioId);
                if (scenario == null)
                    continue;

                // determine the parent
                var parent = (ActivityHelper.FindActivity(dto.ParentId, scenario.Activities) as IOwnActivities) ?? scenario;

                // The scenario's own counter field is passed by ref, so the new unique ids
                // continue from the scenario's next free id and the counter is left past them.
                var newActivity = RecreateActivityTree(ref scenario._nextUniqueActivityId, dto);

                // parent.Flatten() is used below only for its count and its highest
                // ActivityNumber.
                var flattened = parent.Flatten();
                // An Overhead Costs group that arrives as number 1 under a non-empty parent is
                // moved past everything there. For example, with 5 flattened activities, the
                // subtree is offset by 5 and the root goes from 1 to 6.
                if (flattened.Any() && newActivity.ActivityType == ActivityType.OverheadCosts &&
                    newActivity.ActivityNumber == 1)
                {
                    // place this after the existing activities, below the Direct Costs activity
                    var activitiesToInsert = flattened.Length;

                    // The subtree is shifted through OffsetActivityNumbers, and the root's own
                    // number is moved by the same amount with SetActivityNumber.
                    ActivityHelper.OffsetActivityNumbers(newActivity, projectId, scenario.Id,
                        newActivity.ActivityNumber, activitiesToInsert);
                    newActivity.SetActivityNumber(projectId, scenario.Id,
                        newActivity.ActivityNumber + activitiesToInsert);
                }
                else
                {
                    // offset the new root activity number (and all its children) to be higher than the greatest order of all the root activities (of the parent)
                    var order = flattened.Any() ? flattened.Max(a => a.ActivityNumber) : 0;

                    // A negative result means the requested number lies more than one past the
                    // current maximum, so the subtree is pulled down to sit right after it. For
                    // example, with a maximum of 4 and a requested number of 9: 4 - 9 + 1 = -4,
                    // and the root becomes 5. The checked context throws OverflowException instead
                    // of wrapping.
                    var offsettingAmount = checked(order - newActivity.ActivityNumber + 1);
                    if (offsettingAmount < 0)
                    {
                        // increasing order
                        ActivityHelper.OffsetActivityNumbers(newActivity, projectId, scenario.Id, newActivity.ActivityNumber, offsettingAmount);
                        newActivity.SetActivityNumber(projectId, scenario.Id, newActivity.ActivityNumber + offsettingAmount);
                    }
                    else if (parent is IActivity activity)
                    {
                        // when inserting into an activity we want to try to honor the client-requested activity number where we can - only offset if we are inserting (even as a child) before it
                        if (dto.ParentActivityNumber != null)
                        {
                            // determine the spaces being thrown away between the parent and the new activity ACTIVITY NUMBER
                            offsettingAmount = checked(activity.ActivityNumber - dto.ParentActivityNumber.Value);
                            // Only a parent that has moved up shifts the subtree. For example, a
                            // parent recorded at 3 that is now 5 gives 2, so a requested number of
                            // 4 becomes 6. A parent that has moved down leaves the number
                            // unchanged.
                            if (offsettingAmount > 0)
                            {
                                ActivityHelper.OffsetActivityNumbers(newActivity, projectId, scenario.Id, newActivity.ActivityNumber, offsettingAmount);
                                newActivity.SetActivityNumber(projectId, scenario.Id, newActivity.ActivityNumber + offsettingAmount);
                            }
                        }
                    }
                }

                // If the final number collides with an existing activity, every activity from that
                // number on is moved to make room. For example, if newActivity.Flatten() has 2
                // entries, they move by 3.
                if (scenario.Flatten().Any(a => a.ActivityNumber == newActivity.ActivityNumber))
                {
                    var activitiesToOffset = checked(newActivity.Flatten().Length + 1);
                    ActivityHelper.OffsetActivityNumbers(scenario, projectId,
                        newActivity.ActivityNumber, activitiesToOffset);
                }

                // The subtree is attached only after all renumbering, so the offsets above never
                // touch the new activities twice.
                parent.AddActivity(projectId, scenario.Id, newActivity);
                reinsertedIds.Add(newActivity.Id);
            }

            return reinsertedIds.ToArray();
        }

        /// <summary>
        /// Adds one activity for a new cost schedule item to each cost-schedule scenario that has
        /// no activity allocated to it yet. The activity goes under the Direct Costs or Overhead
        /// Costs group, and that group is created if it is missing.
        /// </summary>
        public void CreateActivityForScheduleItem(Guid projectId, ICostScheduleItem costScheduleItem)
        {

            // only create activities for line items that are not sub total and not a sub item
            if (!ActivityHelper.CanCostScheduleItemBeAnActivity(costScheduleItem))
            {
                return;
            }

            // This read-only pre-check avoids loading the aggregate for write when no scenario
            // needs the item.
            var idsOfScenariosToAdd = GetIdsOfScenariosToAdd(projectId, costScheduleItem);
            if (idsOfScenariosToAdd.Count == 0)
            {
                // no scenarios are linked to CostSchedule, So NO Need to do more processing
                return;
            }

            var scenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork);

            // The filter on ActivitySource is applied again on the write copy, and a scenario is
            // processed only if the pre-check listed its id.
            foreach (var scenario in scenarios.Scenarios
                .Where(scenario => scenario.ActivitySource == ActivitySource.CostSchedule && idsOfScenariosToAdd.Contains(scenario.Id)).ToArray())
            {
                Activity parentActivity;
                Activity activity;
                IDictionary<Guid, decimal> directCostAllocations = null;
                IDictionary<Guid, decimal> overheadCostAllocations = null;

                // Any item that is not a direct cost item is treated as an overhead item. Only one
                // of the two allocation maps is set, with a single entry of 1.0 for the item's id.
                if (costScheduleItem is IDirectCostScheduleItem)
                {
                    parentActivity = GetOrCreateDirectCostsActivity(projectId, scenario);
                    directCostAllocations = new Dictionary<Guid, decimal> { { costScheduleItem.Id, 1.0M } };
                }
                else
                {

                    parentActivity = GetOrCreateOverheadCostsActivity(projectId, scenario);
                    overheadCostAllocations = new Dictionary<Guid, decimal> { { costScheduleItem.Id, 1.0M } };
                }

                // The number depends on the item's line position among the current schedule items.
                // Existing activities from that number on are shifted by 1 first, so the slot is
                // free.
                var newActivityNumber = GetActivityNumberFromScheduleItem(projectId, costScheduleItem);
                ActivityHelper.OffsetActivityNumbers(scenario, projectId, newActivityNumber, 1);

                // Quantities-over-time scenarios must have a start date, a finish date and a
                // period length. The ! only silences nullable warnings, and .Value still throws if
                // any of them is null.
                if (scenario.CalculationMethod == CashFlowCalculationMethod.QuantitiesOverTime)
                {
                    // The activity spans the scenario's dates, with the finish set one day after
                    // the scenario finish date, the same as the children built in
                    // CreateQuantityOverTimeActivities.
                    activity = new Activity(
                        scenario,
                        newActivityNumber,
                        costScheduleItem.Description ?? string.Empty,
                        scenario.StartDate!.Value,
                        scenario.FinishDate!.Value.AddDays(1),
                        null,
                        directCostAllocations,
                        overheadCostAllocations);
                    // Each period start gets a Quantities entry whose value is null.
                    GenerateActivityStartDates(scenario.StartDate.Value, scenario.FinishDate.Value, scenario.PeriodLength!.Value).ForEach(dt => activity.Quantities.Add(dt, null));
                }
                else
                {
                    // Other calculation methods get a placeholder span from today to tomorrow.
                    activity = new Activity(
                        scenario,
                        newActivityNumber,
                        costScheduleItem.Description ?? string.Empty,
                        DateTime.Today,
                        DateTime.Today.AddDays(1),
                        null,
                        directCostAllocations,
                        overheadCostAllocations,
                        null);
                }


                parentActivity.AddActivity(projectId, scenario.Id, activity);
            }


        }

        /// <summary>
        /// Returns the ids of cost-schedule scenarios in which no activity yet carries an
        /// allocation for this item. The direct or overhead allocation map is checked to match the
        /// item's kind.
        /// </summary>
        private IReadOnlyCollection<Guid> GetIdsOfScenariosToAdd(Guid projectId, ICostScheduleItem costScheduleItem)
        {
            var costScheduleSourcedScenarios = _cashFlowScenariosRepository.GetForRead(projectId).Scenarios.Where(s =>
                s.ActivitySource == ActivitySource.CostSchedule).ToArray();
            var idsOfScenariosToAdd = new List<Guid>(costScheduleSourcedScenarios.Length);
            foreach (var scenario in costScheduleSourcedScenarios)
            {
                if (costScheduleItem is IDirectCostScheduleItem)
                {
                    if (ActivityForDirectCostItemAlreadyExists(costScheduleItem, scenario))
                    {
                        // no need to explicitly add an activity for this direct cost item
                        continue;
                    }
                }
                else if (ActivityForOverheadItemAlreadyExists(costScheduleItem, scenario))
                {
                    // no need to explicitly add an activity for this overhead cost item
                    continue;
                }

                idsOfScenariosToAdd.Add(scenario.Id);
            }

            return idsOfScenariosToAdd;
        }

        /// <summary>
        /// Adds an activity for a new code to every code-set scenario that uses codeSetId. The
        /// activity is placed by name among its siblings, and the scenario's numbers are
        /// resequenced afterwards.
        /// </summary>
        public void CreateActivityForCode(Guid projectId, Guid codeSetId, ICode code)
        {
            foreach (var scenario in
                     _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork).Scenarios
                         .Where(s => s.ActivitySource == ActivitySource.CodeSet && s.CodeSetId == codeSetId).ToArray())
            {
                // determine the parent
                IOwnActivities parent;
                int activityNumber;
                // For a root code, the scenario is the parent and 0 is used as the base number, so
                // that the first child can take 1.
                if (code.ParentId == Guid.Empty)
                {
                    parent = scenario;
                    activityNumber = 0;
                }
                else
                {
                    // Single throws unless exactly one activity carries the parent code. That is
                    // why PatchCodeSetActivities adds parents before their children.
                    var activity = (Activity)scenario.Flatten().Single(a => a.CodeId == code.ParentId);
                    parent = activity;
                    activityNumber = activity.ActivityNumber;
                }

                // ensure it's not already added
                if (!parent.Activities.Any(a => a.CodeId == code.Id))
                {
                    // add above everything at the first sub-level activity
                    var newNumber = GetActivityNumberForName(code.Name, parent, activityNumber);
                    ActivityHelper.OffsetActivityNumbers(scenario, projectId, newNumber, 1);

                    // The activity starts at the scenario's date range start if TryGetDateRange
                    // gives one, otherwise today, and it finishes one day later.
                    var defaultStartDate = scenario.TryGetDateRange(out var dr) ? dr.StartDate : DateTime.Today;
                    var defaultFinishDate = defaultStartDate.AddDays(1);
                    var activity = new Activity(
                        scenario,
                        newNumber,
                        code.Name,
                        defaultStartDate, defaultFinishDate,
                        codeId: code.Id);
                    parent.AddActivity(projectId, scenario.Id, activity);

                    // Numbers are resequenced over the whole scenario after each insertion.
                    ActivityHelper.ResequenceActivityNumbers(projectId, scenario);
                }
            }
        }

        /// <summary>
        /// Items are processed in ascending LineNumber order. Each one goes through
        /// CreateActivityForScheduleItem, which loads the scenarios again for every item.
        /// </summary>
        public void PatchCostScheduleActivities(Guid projectId, List<ICostScheduleItem> costScheduleItems)
        {
            foreach (var costScheduleItem in costScheduleItems.OrderBy(csi => csi.LineNumber))
            {
                CreateActivityForScheduleItem(projectId, costScheduleItem);
            }
        }

        /// <summary>
        /// Sorting by depth within the batch guarantees that a parent code's activity exists before
        /// its children look it up. Siblings are then added in name order.
        /// </summary>
        public void PatchCodeSetActivities(Guid projectId, Guid codeSetId, List<ICode> codes)
        {
            foreach (var patchRequest in codes.OrderBy(c => GetDepthWithin(c, codes)).ThenBy(c => c.Name))
            {
                CreateActivityForCode(projectId, codeSetId, patchRequest);
            }
        }

        /// <summary>
        /// Counts only the ancestors that are in the list. For example, with A as root, B under A
        /// and C under B all in the list, C has depth 2. If only B and C are passed, C has depth 1
        /// and B has depth 0.
        /// </summary>
        private static int GetDepthWithin(ICode code, List<ICode> codes)
        {
            var depth = 0;
            var parent = codes.FirstOrDefault(c => c.Id == code.ParentId);
            while (parent != null)
            {
                depth++;
                parent = codes.FirstOrDefault(c => c.Id == parent.ParentId);
            }
            return depth;
        }

        /// <summary>
        /// Copies a scenario by exporting it and importing the export into the same project. The
        /// response describes the newly imported scenario.
        /// </summary>
        public DuplicateScenarioResponse DuplicateScenario(Guid projectId, Guid id)
        {
            // DeferSave is switched off on the unit of work before the export and the import run.
            UnitOfWork.DeferSave = false;
            var project = _projectRepository.GetForRead(projectId);

            var cashFlowExport = _importExportDomainService.ExportScenario(projectId, id);
            var scenario = _importExportDomainService.ImportScenario(cashFlowExport, project);

            return new DuplicateScenarioResponse
            {
                DuplicatedScenario = new CashFlowScenarioDto(scenario)
            };
        }

        /// <summary>
        /// Imports a flat list of activities. One new code is created per request in a new code
        /// set, then a scheduled-activities scenario is built on that code set. Its activities take
        /// their unique ids, dates and predecessors from the matching requests.
        /// </summary>
        public ImportScenarioResponse ImportScenario(Guid projectId, ImportScenarioRequest request)
        {
            var codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);

            // This is a lazy sequence over the code set names. It is read by ToUniqueString after
            // AddCodeSet below.
            var existingCodeSetNames = codeSets.Items.Select(cs => cs.Name);
            var requestsByCodeId = new Dictionary<Guid, ImportActivityRequestDto>(request.ImportActivityRequestDtos.Count());

            var currentCodeNames = new HashSet<string>();
            // Select is deferred. This lambda, including the Guid creation and the
            // requestsByCodeId.Add, runs only when codes is enumerated, not at this line.
            var codes = request.ImportActivityRequestDtos.Select(r =>
            {
                var name = r.Name;
                if (string.IsNullOrWhiteSpace(name))
                {
                    // Blank names are replaced by a unique variant of "Code". Uniqueness is
                    // checked only against names generated in this import.
                    name = "Code".ToUniqueString(currentCodeNames, StringComparison.CurrentCultureIgnoreCase);
                    currentCodeNames.Add(name);
                }

                // Every imported code has Guid.Empty as its parent, so each becomes a root
                // activity.
                var code = new Code(Guid.NewGuid(), name, string.Empty, 0, string.Empty, string.Empty, Guid.Empty);

                requestsByCodeId.Add(code.Id, r);

                return code;
            });

            // The code set name is made unique against existing code set names, ignoring case in
            // the current culture.
            var codeSetName = "Imported Code Set".ToUniqueString(existingCodeSetNames, StringComparison.CurrentCultureIgnoreCase);
            var codeSet = new CodeSet(Guid.NewGuid(), codeSetName, string.Empty, string.Empty, true, CodeSetInheritAllocationsMode.Independent, codes);

            codeSets.AddCodeSet(projectId, codeSet);

            // verify that a misallocation code exists
            var misallocationCode = codeSet.Items.SingleOrDefault(i => i.IsMisallocationCode);
            // The import depends on the code set holding exactly one misallocation code.
            // SingleOrDefault throws if it finds more than one.
            if (misallocationCode == null)
            {
                throw new ExpertEstimationException("Misallocation Code was not created while importing a Cash Flow Scenario");
            }

            var cashFlowScenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork);

            var existingCashFlowNames = cashFlowScenarios.Scenarios.Select(s => s.Name);
            // The scenario name is made unique in the same way as the code set name.
            var cashFlowScenarioName = "Imported Scenario".ToUniqueString(existingCashFlowNames, StringComparison.CurrentCultureIgnoreCase);

            // There are no options, dates or period length, because ScheduledActivities does not
            // need them. The code set id links the scenario to the new code set.
            var scenario = cashFlowScenarios.CreateScenario(cashFlowScenarioName, string.Empty, request.CalendarId, null,
                CashFlowCalculationMethod.ScheduledActivities, null, null, null, codeSet.Id);

            // Passing the requests map makes CreateActivities take ids, dates and predecessors
            // from the import instead of defaults.
            CreateActivitiesFromCodeSet(projectId, scenario, codeSet, requestsByCodeId);

            return new ImportScenarioResponse { CashFlowScenario = new CashFlowScenarioDto(scenario) };
        }

        #endregion

        #region private methods

        /// <summary>
        /// Builds the Direct Costs and Overhead Costs groups from the project's eligible schedule
        /// items. The next free unique id is passed to the scenario along with them.
        /// </summary>
        private void CreateActivitiesFromCostSchedule(Guid projectId, CashFlowScenario scenario, CashFlowCalculationMethod calculationMethod,
            DateTime? startDate, DateTime? finishDate, CashFlowPeriodLength? periodLength)
        {
            var directCostItems = GetDirectCostScheduleItems(projectId);
            var overheadCostItems = GetOverheadCostScheduleItems(projectId);

            // Unique ids start at 1 and come back through ref as the next free id.
            var uniqueId = 1;
            var activities = calculationMethod == CashFlowCalculationMethod.QuantitiesOverTime
                ? CreateQuantityOverTimeActivities(directCostItems, overheadCostItems, startDate, finishDate, periodLength, ref uniqueId)
                : CreateDefaultScheduleActivities(directCostItems, overheadCostItems, ref uniqueId);


            scenario.AddActivitiesFromCostSchedule(projectId, scenario.Id, activities.ToArray(), uniqueId);
        }

        /// <summary>
        /// Builds up to two group activities, Direct Costs first, then Overhead Costs. Each child
        /// covers the whole date range and has a quantity slot per period. A group is left out when
        /// it has no items.
        /// </summary>
        private List<Activity> CreateQuantityOverTimeActivities(IReadOnlyCollection<ICostScheduleItem> directCostItems, IReadOnlyCollection<ICostScheduleItem> overheadCostItems,
            DateTime? startDate, DateTime? finishDate, CashFlowPeriodLength? periodLength, ref int uniqueId)
        {
            if (startDate == null)
            {
                throw new ArgumentNullException(nameof(startDate));
            }
            if (finishDate == null)
            {
                throw new ArgumentNullException(nameof(finishDate));
            }
            if (periodLength == null)
            {
                throw new ArgumentNullException(nameof(periodLength));
            }
            // Equal start and finish dates are accepted and yield a single period.
            if (startDate > finishDate)
            {
                throw new ArgumentException("Finish date must be greater than start date", nameof(finishDate));
            }

            // The ref parameter is copied to a local because C# lambdas cannot capture ref
            // parameters, and the Select lambdas below increment the counters.
            var currentActivityNumber = 0;
            var nextUniqueId = uniqueId;
            var activities = new List<Activity>(2);

            if (directCostItems.Any())
            {
                // Each group takes its number and id before its children. For example, with 2
                // direct items and 1 overhead item: Direct Costs is number 1 with id 1, its
                // children are 2 and 3, Overhead Costs is 4 and its child is 5, and uniqueId
                // returns as 6.
                var directCostActivityNumber = ++currentActivityNumber;
                var directCostUniqueId = nextUniqueId++;

                var children = directCostItems
                    .Select(csi =>
                        {
                            var childUniqueId = nextUniqueId++;
                            var childActivityNumber = ++currentActivityNumber;
                            var childActivity = new Activity(
                                childUniqueId,
                                childActivityNumber,
                                csi.Description ?? "",
                                startDate.Value,
                                finishDate.Value.AddDays(1),
                                null,
                                new Dictionary<Guid, decimal> { { csi.Id, 1.0M } },
                                null);
                            // The dates are regenerated for each child, so every child has its own
                            // Quantities entries.
                            GenerateActivityStartDates(startDate.Value, finishDate.Value, periodLength.Value).ForEach(dt => childActivity.Quantities.Add(dt, null));

                            return childActivity;

                        }
                    )
                    .ToArray();

                var directCostsActivity = CreateDirectCostsActivity(directCostUniqueId, directCostActivityNumber, children);

                activities.Add(directCostsActivity);
            }

            if (overheadCostItems.Any())
            {
                var overheadCostActivityNumber = ++currentActivityNumber;
                var overheadCostUniqueId = nextUniqueId++;

                var children = overheadCostItems.Select(csi =>
                    {
                        var childUniqueId = nextUniqueId++;
                        var childActivityNumber = ++currentActivityNumber;
                        var childActivity = new Activity(
                            childUniqueId,
                            childActivityNumber,
                            csi.Description ?? "",
                            startDate.Value,
                            finishDate.Value.AddDays(1),
                            null,
                            null,
                            new Dictionary<Guid, decimal> { { csi.Id, 1.0M } },
                            null);
                        GenerateActivityStartDates(startDate.Value, finishDate.Value, periodLength.Value).ForEach(dt => childActivity.Quantities.Add(dt, null));

                        return childActivity;
                    })
                    .ToArray();

                var overheadCostsActivity = CreateOverheadCostsActivity(overheadCostUniqueId, overheadCostActivityNumber, children);

                activities.Add(overheadCostsActivity);
            }

            // The ref parameter is written back once, after both groups have consumed ids.
            uniqueId = nextUniqueId;

            return activities;
        }

        /// <summary>
        /// Lazily yields startDate and each later period start that is not after finishDate. The
        /// finish date is included only when it falls on a period boundary. For example, if each
        /// step adds one month, 1 Jan to 15 Mar yields 1 Jan, 1 Feb and 1 Mar.
        /// </summary>
        private static IEnumerable<DateTime> GenerateActivityStartDates(DateTime startDate, DateTime finishDate, CashFlowPeriodLength periodLength)
        {
            while (startDate <= finishDate)
            {
                yield return startDate;
                startDate = startDate.AddCashFlowPeriod(periodLength);
            }
        }

        /// <summary>
        /// Uses the same numbering and id scheme as CreateQuantityOverTimeActivities. The
        /// activities get Activity's default dates and no quantities.
        /// </summary>
        private static List<Activity> CreateDefaultScheduleActivities(IReadOnlyCollection<IDirectCostScheduleItem> directCostItems, IReadOnlyCollection<IOverheadCostScheduleItem> overheadCostItems,
            ref int uniqueId)
        {
            var currentActivityNumber = 0;
            var nextUniqueId = uniqueId;

            var activities = new List<Activity>(2);
            if (directCostItems.Any())
            {
                var directCostActivityNumber = ++currentActivityNumber;
                var directCostUniqueId = nextUniqueId++;

                // nextUniqueId++ and ++currentActivityNumber are evaluated in argument order, per
                // item, while ToArray enumerates.
                var children = directCostItems.Select(csi =>
                        new Activity(nextUniqueId++, ++currentActivityNumber, csi.Description ?? "", Activity.DefaultStartDate, Activity.DefaultFinishDate, null, new Dictionary<Guid, decimal> { { csi.Id, 1.0M } }, null))
                    .ToArray();
                var directCostsActivity = CreateDirectCostsActivity(directCostUniqueId, directCostActivityNumber, children);

                activities.Add(directCostsActivity);
            }

            if (overheadCostItems.Any())
            {
                var overheadCostActivityNumber = ++currentActivityNumber;
                var overheadCostUniqueId = nextUniqueId++;

                var children = overheadCostItems.Select(csi =>
                        new Activity(nextUniqueId++, ++currentActivityNumber, csi.Description ?? "", Activity.DefaultStartDate, Activity.DefaultFinishDate, null, null, new Dictionary<Guid, decimal> { { csi.Id, 1.0M } }))
                    .ToArray();
                var overheadCostsActivity = CreateOverheadCostsActivity(overheadCostUniqueId, overheadCostActivityNumber, children);

                activities.Add(overheadCostsActivity);
            }

            uniqueId = nextUniqueId;

            return activities;
        }

        /// <summary>
        /// Resolves the code set by id from a read-only load and throws if it is not found.
        /// </summary>
        private void CreateActivitiesFromCodeSetId(Guid projectId, CashFlowScenario scenario, Guid codeSetId)
        {
            var codeSet = _codeSetRepository.GetForRead(projectId).Items.SingleOrDefault(cs => cs.Id == codeSetId);
            if (codeSet == null)
            {
                throw new ExpertEstimationException($"Code set with ID {codeSetId} does not exist");
            }
            CreateActivitiesFromCodeSet(projectId, scenario, codeSet);
        }

        /// <summary>
        /// Numbers every code depth first, with roots and siblings in name order. The predecessors
        /// are then validated before anything is added to the scenario.
        /// </summary>
        private List<Activity> GenerateActivitiesFromCodeSet(CashFlowScenario scenario, ICodeSet codeSet, Dictionary<Guid, ImportActivityRequestDto> requests)
        {
            var allActivities = new List<Activity>();
            var activityNumber = 0;

            var codes = codeSet.Items.Where(cs => cs.ParentId == Guid.Empty).OrderBy(c => c.Name).ToArray();
            foreach (var rootCode in codes)
            {
                // Only root-level activities end up in allActivities, because descendants are
                // collected into their parents' child lists inside CreateActivities.
                // ValidatePredecessors therefore checks root activities against root numbers only.
                CreateActivities(scenario, codeSet, rootCode, allActivities, ref activityNumber, requests);
            }

            ValidatePredecessors(allActivities);
            return allActivities;
        }

        /// <summary>
        /// Collects every bad predecessor before throwing, so a single exception lists all of them
        /// as "Name (predecessor)". A predecessor is bad if it does not match the regex, points at
        /// an unknown or self activity number, or has a relationship that is not made of S and F.
        /// </summary>
        private static void ValidatePredecessors(IList<Activity> allActivities)
        {
            var invalidPredecessorsList = new List<string>();
            var activityNumbers = allActivities.Select(a => a.ActivityNumber).ToHashSet();

            foreach (var activity in allActivities)
            {
                if (activity.Predecessors.IsNullOrEmpty())
                {
                    continue;
                }

                foreach (var predecessor in activity.Predecessors)
                {
                    var activityNumberAndRelationshipMatch = ActivityPredecessorRegex.Match(predecessor);
                    if (!activityNumberAndRelationshipMatch.Success)
                    {
                        invalidPredecessorsList.Add($"{activity.Name.Trim()} ({predecessor})");
                        continue;
                    }

                    // Convert.ToInt32 throws, rather than failing validation, if the Task group
                    // text is not a valid Int32.
                    var predecessorActivityNumber = Convert.ToInt32(activityNumberAndRelationshipMatch.Groups["Task"].Value);
                    var predecessorRelationshipCode = activityNumberAndRelationshipMatch.Groups["Relationship"].Value;
                    var hasValidActivityPredecessor = HasValidActivityPredecessor(activityNumbers, activity, predecessorActivityNumber, predecessorRelationshipCode);
                    if (!hasValidActivityPredecessor)
                    {
                        invalidPredecessorsList.Add($"{activity.Name.Trim()} ({predecessor})");
                    }
                }
            }

            if (invalidPredecessorsList.Count > 0)
            {
                throw new ExpertEstimationException($"Importing Cash Flow Scenario failed. A total of {invalidPredecessorsList.Count} Predecessors errors were detected. [{string.Join(",", invalidPredecessorsList)}].");
            }
        }

        private static bool HasValidActivityPredecessor(HashSet<int> activityNumbers, Activity activity, int predecessorActivityNumber, string predecessorRelationshipCode)
        {
            return IsActivityNumberValid(activityNumbers, activity, predecessorActivityNumber) && IsActivityRelationshipCodeValid(predecessorRelationshipCode);
        }

        /// <summary>
        /// A predecessor must name an activity in the same batch and must not be the activity
        /// itself.
        /// </summary>
        private static bool IsActivityNumberValid(ISet<int> activityNumbers, IActivity activity, int predecessorActivityNumber)
        {
            return activityNumbers.Contains(predecessorActivityNumber) && activity.ActivityNumber != predecessorActivityNumber;
        }

        /// <summary>
        /// Only the first two characters are checked, and each must be S or F, so FS, SS, FF and SF
        /// pass. Indexing throws if the group has fewer than two characters.
        /// </summary>
        private static bool IsActivityRelationshipCodeValid(string predecessorRelationshipCode)
        {
            var predecessorActivityTypeCodesList = new[] { 'S', 'F' };
            return predecessorActivityTypeCodesList.Contains(predecessorRelationshipCode[0])
                   && predecessorActivityTypeCodesList.Contains(predecessorRelationshipCode[1]);
        }

        /// <summary>
        /// requests is null when creating from an existing code set and non-null on import. This
        /// decides which Activity constructor CreateActivities uses.
        /// </summary>
        private void CreateActivitiesFromCodeSet(Guid projectId, CashFlowScenario scenario, ICodeSet codeSet,
            Dictionary<Guid, ImportActivityRequestDto> requests = null)
        {
            var activities = GenerateActivitiesFromCodeSet(scenario, codeSet, requests);

            scenario.AddActivities(projectId, scenario.Id, activities.ToArray());
        }

        /// <summary>
        /// Recursive Depth First routine for creating the activities
        /// </summary>
        /// <param name="codeSet">Current code set providing lookup capabilities</param>
        /// <param name="code">Subject code item</param>
        /// <param name="activities">The list of activities to add to</param>
        /// <param name="activityNumber">Current activity number (Order)</param>
        private void CreateActivities(ICashFlowScenario scenario, ICodeSet codeSet, ICode code, IList<Activity> activities, ref int activityNumber,
            Dictionary<Guid, ImportActivityRequestDto> requests)
        {
            // Children are found by scanning the code set for this code's id, in name order.
            var children = codeSet.Items.Where(cs => cs.ParentId == code.Id).OrderBy(c => c.Name).ToArray();

            // The number is taken before recursing, so a parent precedes its descendants. For
            // example, root A with children B and C gives A=1, B=2, C=3, and the next root gets 4.
            var num = ++activityNumber;
            // This list collects the child activities and becomes the new activity's children.
            var parents = new List<Activity>();

            if (children.Any())
            {
                // create children first
                foreach (var child in children)
                {
                    CreateActivities(scenario, codeSet, child, parents, ref activityNumber, requests);
                }
            }

            Activity activity;
            // On import, a code with a request takes that request's UniqueId, dates and
            // predecessors. A missing predecessor list becomes empty.
            if (requests != null && requests.TryGetValue(code.Id, out var request))
            {
                activity = new Activity(
                    request.UniqueId,
                    num,
                    code.Name,
                    request.StartDate,
                    request.FinishDate,
                    parents,
                    predecessors: request.Predecessors ?? Array.Empty<string>(),
                    codeId: code.Id);
            }
            else if (requests != null)
            {
                // A code without its own request gets one more than the highest request UniqueId.
                // This is recomputed from the requests on every call: with ids 3 and 7, each such
                // code gets 8.
                var uniqueId = requests.Max(r => r.Value.UniqueId) + 1;
                activity = new Activity(
                    uniqueId,
                    num,
                    code.Name,
                    Activity.DefaultStartDate,
                    Activity.DefaultFinishDate,
                    parents,
                    codeId: code.Id);
            }
            else
            {
                // Without requests, the overload taking the scenario is used, so no unique id is
                // chosen here.
                activity = new Activity(
                    scenario,
                    num,
                    code.Name,
                    Activity.DefaultStartDate,
                    Activity.DefaultFinishDate,
                    parents,
                    codeId: code.Id);
            }
            activities.Add(activity);
        }

        /// <summary>
        /// Only items that ActivityHelper allows as activities are kept, ordered by LineNumber.
        /// This order drives child order and numbering.
        /// </summary>
        private IDirectCostScheduleItem[] GetDirectCostScheduleItems(Guid projectId)
        {
            return _directCostScheduleRepository.GetForRead(projectId).ItemsById.Values
                .Where(ActivityHelper.CanCostScheduleItemBeAnActivity)
                .OrderBy(csi => csi.LineNumber).ToArray();
        }

        private IOverheadCostScheduleItem[] GetOverheadCostScheduleItems(Guid projectId)
        {
            return _overheadCostScheduleRepository.GetForRead(projectId).ItemsById.Values
                .Where(ActivityHelper.CanCostScheduleItemBeAnActivity)
                .OrderBy(csi => csi.LineNumber).ToArray();
        }


        /// <summary>
        /// Returns the top-level Direct Costs group, creating it as number 1 if it is missing. Only
        /// the scenario's direct activities are searched.
        /// </summary>
        private static Activity GetOrCreateDirectCostsActivity(Guid projectId, CashFlowScenario scenario)
        {
            var existingActivities = scenario.Activities.ToArray();
            if (!existingActivities.Any())
            {
                // no activities in the scenario yet - create one
                var directCostActivity = CreateDirectCostsActivity(scenario.GetUniqueActivityId(), 1, null);
                scenario.AddActivity(projectId, scenario.Id, directCostActivity);

                return directCostActivity;
            }

            var activity = (Activity)existingActivities.FirstOrDefault(a => a.ActivityType == ActivityType.DirectCosts);
            if (activity == null)
            {
                // no existing Direct Costs activity - has a cost schedule patch since the scenario was created
                ActivityHelper.OffsetActivityNumbers(scenario, projectId, 1, 1);
                activity = CreateDirectCostsActivity(scenario.GetUniqueActivityId(), 1, null);
                scenario.AddActivity(projectId, scenario.Id, activity);
            }
            return activity;
        }

        /// <summary>
        /// Returns the top-level Overhead Costs group. If the scenario is empty it is created as
        /// number 1. Otherwise a missing group is appended after the highest number in
        /// scenario.Flatten().
        /// </summary>
        private static Activity GetOrCreateOverheadCostsActivity(Guid projectId, CashFlowScenario scenario)
        {
            var existingActivities = scenario.Activities.ToArray();
            if (!existingActivities.Any())
            {
                // no activities in the scenario yet - create one
                var overheadCostsActivity = CreateOverheadCostsActivity(scenario.GetUniqueActivityId(), 1, null);
                scenario.AddActivity(projectId, scenario.Id, overheadCostsActivity);

                return overheadCostsActivity;
            }

            var activity = (Activity)existingActivities.FirstOrDefault(a => a.ActivityType == ActivityType.OverheadCosts);
            if (activity == null)
            {
                // no existing Overhead Costs activity - has a cost schedule patch since the scenario was created
                var nextNumber = scenario.Flatten().Max(a => a.ActivityNumber) + 1;
                activity = CreateOverheadCostsActivity(scenario.GetUniqueActivityId(), nextNumber, null);
                scenario.AddActivity(projectId, scenario.Id, activity);
            }
            return activity;
        }

        /// <summary>
        /// children is null when a group is created on demand and its first child is added later.
        /// </summary>
        private static Activity CreateDirectCostsActivity(int uniqueId, int directCostActivityNumber, Activity[] children)
        {
            return new Activity(
                uniqueId,
                directCostActivityNumber,
                ActivityType.DirectCosts.ToDescription(),
                Activity.DefaultStartDate,
                Activity.DefaultFinishDate,
                children,
                activityType: ActivityType.DirectCosts);
        }

        private static Activity CreateOverheadCostsActivity(int uniqueId, int overheadCostActivityNumber, Activity[] children)
        {
            return new Activity(
                uniqueId,
                overheadCostActivityNumber,
                ActivityType.OverheadCosts.ToDescription(),
                Activity.DefaultStartDate,
                Activity.DefaultFinishDate,
                children,
                activityType: ActivityType.OverheadCosts);
        }

        /// <summary>
        /// Derives a new item's activity number from its line position, counting the group rows
        /// before it. For a direct item with 2 earlier direct items, the result is 2 + 1 = 3, then
        /// +1 for the Direct Costs row, giving 4.
        /// </summary>
        private int GetActivityNumberFromScheduleItem(Guid projectId, ICostScheduleItem costScheduleItem)
        {
            var directCostItems = GetDirectCostScheduleItems(projectId);
            int newActivityNumber;
            if (costScheduleItem is IDirectCostScheduleItem)
            {
                newActivityNumber = directCostItems.Count(csi => csi.LineNumber < costScheduleItem.LineNumber) + 1;
            }
            else
            {
                // Only overhead items with lower line numbers count. The item itself is excluded
                // by the strict comparison.
                var precedingOverheadCostItems = GetOverheadCostScheduleItems(projectId)
                    .Where(csi => csi.LineNumber < costScheduleItem.LineNumber);
                // For example, with 3 direct items and 1 earlier overhead item: 3 + 1 + 1 = 5,
                // then +1 for the Direct Costs row gives 6. The final +1 below for the Overhead
                // Costs row gives 7.
                newActivityNumber = checked(
                    directCostItems.Count()
                    + precedingOverheadCostItems.Count()
                    + 1);
                if (directCostItems.Any())
                {
                    newActivityNumber = checked(newActivityNumber + 1);
                }
            }

            // This adds the row of the item's own group.
            newActivityNumber = checked(newActivityNumber + 1);
            return newActivityNumber;
        }

        /// <summary>
        /// Places a name among the parent's direct children by current-culture comparison. For
        /// example, a parent numbered 4 with children "Alpha" and "Gamma" puts "Beta" at 4 + 1 + 1
        /// = 6. Descendants of the siblings are not counted.
        /// </summary>
        internal static int GetActivityNumberForName(string name, IHaveActivities parent, int parentActivityNumber)
        {
            int newNumber;
            if (!parent.Activities.Any())
            {
                newNumber = parentActivityNumber + 1;
            }
            else
            {
                var preceding = parent.Activities.Count(child =>
                    string.Compare(name, child.Name, StringComparison.CurrentCulture) > 0);
                newNumber = parentActivityNumber + preceding + 1;
            }

            return newNumber;
        }


        /// <summary>
        /// Matches an allocation key for the item anywhere in the scenario's flattened activities.
        /// </summary>
        private static bool ActivityForDirectCostItemAlreadyExists(ICostScheduleItem costScheduleItem,
            ICashFlowScenario cashFlowScenario)
        {
            return cashFlowScenario.Flatten().Any(a =>
                a.DirectCostAllocations.Any(alloc => alloc.Key == costScheduleItem.Id));
        }

        private static bool ActivityForOverheadItemAlreadyExists(ICostScheduleItem costScheduleItem,
            ICashFlowScenario cashFlowScenario)
        {
            return cashFlowScenario.Flatten().Any(a =>
                a.OverheadCostAllocations.Any(alloc => alloc.Key == costScheduleItem.Id));
        }

        #endregion

        /// <summary>
        /// Recursive Depth First routine for recreating the activities
        /// </summary>
        /// <param name="nextUniqueId">Sets the current unique id, and returns the next one</param>
        /// <param name="dto">child activity dto</param>
        private static Activity RecreateActivityTree(ref int nextUniqueId, ActivityDto dto)
        {
            // Children are built first, so descendants take lower unique ids than their parent.
            // children stays null when the DTO has no child activities.
            IEnumerable<Activity> children = null;
            if (dto.Activities.Any())
            {
                children = RecreateActivityTree(ref nextUniqueId, dto.Activities);
            }

            // The DTO's Id, ActivityNumber, allocations, predecessors, type, code and quantities
            // are carried over unchanged. Only the unique id is reassigned.
            return new Activity(nextUniqueId++, dto.ActivityNumber,
                dto.Name, dto.StartDate, dto.FinishDate, children, dto.DirectCostAllocations,
                dto.OverheadCostAllocations, dto.Predecessors.ToArray(),
                dto.ActivityType, dto.CodeId, dto.Quantities)
            { Id = dto.Id };
        }

        /// <summary>
        /// Rebuilds sibling DTOs in their given order, sharing one counter across the whole tree.
        /// </summary>
        private static IEnumerable<Activity> RecreateActivityTree(ref int nextUniqueId, IEnumerable<ActivityDto> dtos)
        {
            var activities = new List<Activity>();
            foreach (var childDto in dtos)
            {
                var child = RecreateActivityTree(ref nextUniqueId, childDto);
                activities.Add(child);
            }

            return activities;
        }
    }
}
