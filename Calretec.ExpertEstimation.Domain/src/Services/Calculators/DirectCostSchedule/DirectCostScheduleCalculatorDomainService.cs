/*
 * Recalculates a project's direct cost schedule and stores only what changed. The public Calculate
 * reads the stored schedule, resource and matrix results, picks the items to recalculate, and
 * passes them to a private Calculate. That method evaluates items in parallel, rolls up parent,
 * heading and resource-type totals, and then evaluates summation formulas one at a time in
 * line-number order. The public method merges the new results with unchanged stored ones and
 * compares them with what is stored. It writes results and totals and raises facts only when
 * something differs or the provisional sum total moved. Project messages are collected in one
 * shared ConcurrentBag and saved through a unit-of-work callback; cancellation is polled between
 * steps and returns before anything is written.
 */
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.ResultComparers;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Calculators;
using Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems.Direct;
using Calretec.ExpertEstimation.Domain.Checks.MatrixItems;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Exceptions.CostSchedules;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CostSchedule;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.DirectCostSchedule;
using Calretec.ExpertEstimation.Utils;
using Serilog;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.DirectCostSchedule
{
    /// <summary>
    /// The base class supplies item selection, parent, heading and resource-type totals, the
    /// anticipated total and the unit of work used for writing; this class orders those steps for
    /// the direct schedule and adds its own project-message checks.
    /// </summary>
    [Calculates(ScheduledCalculationType.DirectCostSchedule)]
    public class DirectCostScheduleCalculatorDomainService : CostScheduleCalculatorDomainService, IDirectCostScheduleCalculatorDomainService, IDoCalculations
    {
        private readonly IGlobalDefineListRepository _globalDefineListRepository;
        private readonly ITakeOffDefinesQueryDomainService _takeOffDefinesQueryDomainService;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;
        private readonly IDirectCostScheduleItemCalculator _directCostScheduleItemCalculator;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        /// <summary>
        /// Decides whether a freshly calculated item result differs from the stored one; only
        /// results that differ, or are new, are reported as changed.
        /// </summary>
        private readonly IResultComparer<IDirectCostScheduleItemCalculationResult> _directCostScheduleItemCalculationResultComparer;
        private readonly IProjectRepository _projectRepository;
        /// <summary>
        /// Injected clock used only to stamp LastCalculated on written results, so tests can fix
        /// the time.
        /// </summary>
        private readonly Func<DateTimeOffset> _systemTime;
        /// <summary>
        /// Parses an item's formula before calculation; a valid summation formula makes the item
        /// wait until every other result and total exists.
        /// </summary>
        private readonly IFormulaFactory<DirectCostScheduleItemCalculationContext> _formulaFactory;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        /// <summary>
        /// Loads only the cost estimates referenced by the items being recalculated, keyed by
        /// estimate id.
        /// </summary>
        private readonly IDirectCostEstimatesQueryDomainService _costEstimatesQueryDomainService;
        private readonly IDirectCostEstimateCalculationResultsUpdateDomainService _directCostEstimateCalculationResultsUpdateDomainService;

        /// <summary>
        /// The unit of work passed to the base is the one used for GetForWrite and for the deferred
        /// project-message callback in Calculate.
        /// </summary>
        public DirectCostScheduleCalculatorDomainService(
            IUnitOfWork unitOfWork,
            IGlobalDefineListRepository globalDefineListRepository,
            ITakeOffDefinesQueryDomainService takeOffDefinesQueryDomainService,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            IMatricesCalculationResultsRepository matricesCalculationResultsRepository,
            IDirectCostScheduleItemCalculator directCostScheduleItemCalculator,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IResultComparer<IDirectCostScheduleItemCalculationResult> directCostScheduleItemCalculationResultComparer,
            IProjectRepository projectRepository,
            Func<DateTimeOffset> systemTime,
            IFormulaFactory<DirectCostScheduleItemCalculationContext> formulaFactory,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IProjectMessageManagementDomainService projectMessageManagementDomainService,
            IDirectCostEstimatesQueryDomainService costEstimatesQueryDomainService,
            IDirectCostEstimateCalculationResultsUpdateDomainService directCostEstimateCalculationResultsUpdateDomainService)
            :base(unitOfWork)
        {
            _globalDefineListRepository = globalDefineListRepository;
            _takeOffDefinesQueryDomainService = takeOffDefinesQueryDomainService;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
            _directCostScheduleItemCalculator = directCostScheduleItemCalculator;
            _directCostScheduleRepository = directCostScheduleRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _directCostScheduleItemCalculationResultComparer = directCostScheduleItemCalculationResultComparer;
            _projectRepository = projectRepository;
            _systemTime = systemTime;
            _formulaFactory = formulaFactory;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
            _directCostEstimateCalculationResultsUpdateDomainService = directCostEstimateCalculationResultsUpdateDomainService;
        }

        /// <summary>
        /// Entry point for a scheduled run. Reads happen before any writing, and each cancellation
        /// check returns with nothing stored and no messages replaced.
        /// </summary>
        public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
        {
            Log.Debug("[DCSCDS] - Calculate - Started");
            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return;
            }

            var projectId = scheduledCalculationContext.ProjectId;
            // Stored results before this run; used as the item list for choosing what to
            // recalculate and as the source of the previous provisional sum total.
            var originalDirectCostScheduleResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var resourceResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId).ItemsById.Values.ToArray();
            // Keyed by MatrixName alone, so each matrix name maps to a single matrix result.
            var matrixItemsByMatrixNameAndLocation = _matricesCalculationResultsRepository.GetForRead(projectId).ItemsById.Values.ToDictionaryWithCapacity(r => r.MatrixName, r => (IMatrixCalculationResult)r);
            var scheduleToCalculate = _directCostScheduleRepository.GetForRead(projectId);
            var project = _projectRepository.GetForRead(projectId);

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Base-class selection from the context, the current schedule items and the stored
            // results; only these items are recalculated, and the rest keep their stored results.
            var itemsToCalculate = GetItemsToCalculate<IDirectCostScheduleItem, IDirectCostScheduleItemCalculationResult>(scheduledCalculationContext, scheduleToCalculate.ItemsById,
                originalDirectCostScheduleResults.ItemsById.Values.ToArray());

            var projectMessages = new ConcurrentBag<ProjectMessage>();
            // Returns only the results of the recalculated items, and null if cancellation was
            // seen inside. The user-column lookup is built before the call, so a missing
            // user-column value throws here before any item is evaluated.
            var results = Calculate(scheduledCalculationContext, scheduleToCalculate, resourceResults, matrixItemsByMatrixNameAndLocation, projectMessages, originalDirectCostScheduleResults.ItemsById.Values,
                GenerateLookup(scheduleToCalculate.ItemsById.Values, project.ProjectUserColumns.ScheduleUserColumns), project, itemsToCalculate);

            // This check must come before the results are used, because a cancelled inner
            // Calculate returns null.
            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return;
            }

            // These three checks only add messages to the bag; they don't change results.
            CheckForUnfinishedItems(projectId, projectMessages);
            CheckForHiddenChildItems(projectId, projectMessages);
            CheckForZeroQuantityProvisionalSumItems(projectId, projectMessages);

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Re-read after the calculation; this snapshot is the baseline that new results are
            // compared against.
            var updatedDirectCostScheduleResults = _directCostScheduleCalculationResultsRepository.GetForRead(projectId);
            var originalValuesById = updatedDirectCostScheduleResults.ItemsById.Values.ToDictionaryWithCapacity(x => x.Id);
            var itemsIdsThatChanged = results.Select(csi => csi.Id).ToHashSet();
            // Stored results whose item still exists in the schedule and was not recalculated,
            // plus the new results. The two sets share no ids, so each id appears once in the
            // merged array that replaces the stored item results.
            var unchangedUpdatedResults = updatedDirectCostScheduleResults.ItemsById.Values
                .Where(r => scheduleToCalculate.ItemsById.ContainsKey(r.Id) && !itemsIdsThatChanged.Contains(r.Id))
                .Union(results)
                .ToArray();
            var newValuesById = unchangedUpdatedResults.ToDictionaryWithCapacity(x => x.Id);
            // A result counts as changed when its id had no stored result or the comparer reports
            // a difference. For example, an unchanged recalculated item is dropped here, while a
            // newly added item always appears.
            var itemsWithNewResults = newValuesById
                .Select(newValuePair => new { newValuePair })
                .Select(a => new { a, oldValue = originalValuesById.TryGetValue(a.newValuePair.Key, out var oldValue) ? oldValue : null })
                .Where(a => !originalValuesById.ContainsKey(a.a.newValuePair.Key) || _directCostScheduleItemCalculationResultComparer.AreResultsDifferent(a.oldValue, a.a.newValuePair.Value))
                .Select(a => a.a.newValuePair.Value)
                .ToArray();

            // Stored results whose item left the schedule. A bare result carrying only id,
            // estimate link, type, state, quantity and hidden flag is built for each, so it can be
            // raised as a change.
            var removedResults = originalValuesById
                .Where(result => !newValuesById.ContainsKey(result.Key))
                .Select(r => new DirectCostScheduleItemCalculationResult(r.Value.Id, r.Value.CostEstimateCalculationResultId, r.Value.ItemType, r.Value.ItemState, r.Value.Quantity, r.Value.IsHidden))
                .ToArray();

            // Holds only the ids of new or differing results; removed results are not in it, so
            // their items are never looked up in the schedule below.
            var resultIdsThatChanged = itemsWithNewResults.Select(r => r.Id).ToHashSet();

            var resultsWithErrors = unchangedUpdatedResults
                .Where(r => !string.IsNullOrWhiteSpace(r.FormulaError))
                .ToArray();

            var anyChangesToResult = itemsWithNewResults.Union(removedResults).ToArray();

            // The previous provisional sum total, compared with a fresh one; a change forces a
            // write even when no item result changed.
            var oldDirectTotalExcludingHidden = originalDirectCostScheduleResults.ProvisionalSumTotal;
            var projectProvisionalSumTotal = CalculateProvisionalSumTotal(scheduleToCalculate.ItemsById.Values, project);
            var hasFinalTotalChanged = oldDirectTotalExcludingHidden != projectProvisionalSumTotal;

            // Either condition triggers a write. With neither, nothing is stored and no facts are
            // raised, but the messages are still replaced through the callback.
            if (anyChangesToResult.Any() | hasFinalTotalChanged)
            {
                var directCostScheduleResults = _directCostScheduleCalculationResultsRepository.GetForWrite(projectId, UnitOfWork);
                // Replaces every item result with the merged set, so removed items lose their
                // stored results.
                directCostScheduleResults.ReplaceItemResults(unchangedUpdatedResults.ToArray());
                // The totals, apart from the provisional sum total, are built from root items only. A child's cost is expected to reach
                // its root through the parent totals worked out earlier.
                CalculateTotal(scheduleToCalculate.ItemsById.Values.Where(i => i.IsRoot).ToArray(), directCostScheduleResults, project);
                directCostScheduleResults.ProvisionalSumTotal = projectProvisionalSumTotal;
                // Set only on a write, so an unchanged run leaves the previous timestamp in place.
                directCostScheduleResults.LastCalculated = _systemTime();

                // Runs after CalculateTotal so it checks the freshly written totals. The
                // zero-total message is therefore raised only on runs that write.
                DoesDirectScheduleValueTotalToZero(scheduledCalculationContext.ProjectId, scheduleToCalculate.ItemsById.Values, directCostScheduleResults.TotalExcludingHidden, projectMessages);

                foreach (var itemResult in anyChangesToResult)
                {
                    // One ShardChanged fact per changed or removed result.
                    DomainFacts.Raise(new ShardChanged(itemResult));
                }

                // Carries every changed and removed result, the schedule items whose results are
                // new or differ, and the formula errors of all merged results keyed by item id.
                DomainFacts.Raise(
                    new DirectCostScheduleResultsCalculated(
                        projectId,
                        anyChangesToResult,
                        scheduleToCalculate.ItemsById.Values
                            .Where(r => resultIdsThatChanged.Contains(r.Id))
                            .ToArray(),
                        resultsWithErrors.ToDictionaryWithCapacity(r => r.Id, r => r.FormulaError)));
            }

            // Runs whether or not anything was written, so provisional sum messages are rebuilt on
            // every run that isn't cancelled.
            CheckForInvalidProvisionalSums(projectId, projectMessages);

            // Deferred to the unit of work. The stored messages are merged with this run's bag
            // inside the callback, so the replace calls see both.
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
            {
                var projectMessagesFromDDatabase = _projectMessagesQueryDomainService
                    .GetProjectMessagesForSources(projectId, new[] { ProjectMessageSource.DirectCostSchedule, ProjectMessageSource.DirectCostEstimate });

                // Messages for a recalculated item can be matched by line number or by entity id,
                // so that messages stored under an old line number are still cleared.
                var lineNumbersBeingCalculated = itemsToCalculate
                    .Select(i => i.LineNumber)
                    .ToArray();

                var itemIdsBeingCalculated = itemsToCalculate
                    .Select(i => i.Id)
                    .ToArray();

                var lineNumberSpecificProjectMessagesForItemsBeingCalculated = projectMessagesFromDDatabase
                    .Where(pm => pm is DirectCostScheduleProjectMessageWithLineNumber)
                    .Cast<DirectCostScheduleProjectMessageWithLineNumber>()
                    .Where(pm => (pm.LineNumber.HasValue && lineNumbersBeingCalculated.Contains(pm.LineNumber.Value)) || itemIdsBeingCalculated.Contains(pm.EntityId))
                    .ToArray();

                // Any stored schedule-sourced message for a recalculated item is cleared; the
                // recalculation adds back whatever still applies.
                var calculationMessagesThatNoLongerApply = projectMessagesFromDDatabase
                    .Where(pm => pm.Source == ProjectMessageSource.DirectCostSchedule && itemIdsBeingCalculated.Contains(pm.EntityId))
                    .ToArray();

                // Remove everything that contains line numbers or is for DirectCostScheduleCalculation
                projectMessagesFromDDatabase.RemoveRange(lineNumberSpecificProjectMessagesForItemsBeingCalculated);
                projectMessagesFromDDatabase.RemoveRange(calculationMessagesThatNoLongerApply);
                // Messages from the whole-schedule checks are always dropped, because this run has
                // already produced fresh copies of them in the bag.
                RemoveGenericCalculationProjectMessages(projectMessagesFromDDatabase);

                // Stored messages that survived the removals are kept by adding them to this run's
                // bag.
                foreach (var message in projectMessagesFromDDatabase)
                {
                    projectMessages.Add(message);
                }

                var directCalculationProjectMessages = projectMessages.Where(p => p.Source == ProjectMessageSource.DirectCostSchedule).ToArray();
                // The bag is split by source: schedule-sourced messages replace the
                // DirectCostSchedule set, and every other message in the bag replaces the
                // DirectCostEstimate set.
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(projectId, ProjectMessageSource.DirectCostSchedule, directCalculationProjectMessages);
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(projectId, ProjectMessageSource.DirectCostEstimate, projectMessages.Except(directCalculationProjectMessages).ToArray());
            });
        }

        /// <summary>
        /// Removes the stored messages that the whole-schedule checks recreate on every run, so
        /// that they are not duplicated.
        /// </summary>
        private void RemoveGenericCalculationProjectMessages(List<ProjectMessage> projectMessages)
        {
            // An calvetro type match is used here, so subclasses of these messages survive. The
            // matrix message below uses "is" and so also removes its subclasses.
            projectMessages.Remove(pm => pm.GetType() == typeof(NestedProvisionalSumItemProjectMessage));
            projectMessages.Remove(pm => pm.GetType() == typeof(UnfinishedDirectCostItemProjectMessage));
            projectMessages.Remove(pm => pm.GetType() == typeof(HiddenDirectCostChildItemProjectMessage));
            projectMessages.Remove(pm => pm.GetType() == typeof(DirectTotalOfZeroProjectMessage));
            projectMessages.Remove(pm => pm is MatrixItemAssignedMultipleTimesProjectMessage);
        }

        /// <summary>
        /// Adds one nested provisional sum message for each entry the check returns, keyed by item
        /// id with its line numbers. A null or empty result adds nothing.
        /// </summary>
        private void CheckForInvalidProvisionalSums(Guid projectId, ConcurrentBag<ProjectMessage> projectMessages)
        {
            var check = new InvalidProvisionalSumsCheck(projectId);
            DomainChecks.Check(check);
            if (check.InvalidProvisionalSumLineNumbersByItemId.IsNullOrEmpty())
            {
                return;
            }

            foreach (var message in check.InvalidProvisionalSumLineNumbersByItemId
                         .Select(kvp => new NestedProvisionalSumItemProjectMessage(ProjectMessageSource.DirectCostSchedule, kvp.Value, kvp.Key))
                         .ToArray())
            {
                projectMessages.Add(message);
            }
        }

        /// <summary>
        /// Adds at most one message, which gives the number of unfinished items and is tied to the
        /// project id rather than to any item.
        /// </summary>
        private static void CheckForUnfinishedItems(Guid projectId,
            ConcurrentBag<ProjectMessage> projectMessages)
        {
            var unfinishedDirectCostScheduleItemsForSpreadCalculationCheck = new UnfinishedDirectCostScheduleItemsForSpreadCalculationCheck(projectId);
            DomainChecks.Check(unfinishedDirectCostScheduleItemsForSpreadCalculationCheck);
            if (unfinishedDirectCostScheduleItemsForSpreadCalculationCheck.UnfinishedDirectScheduleItemIds.IsNullOrEmpty())
            {
                return;
            }
            projectMessages.Add(new UnfinishedDirectCostItemProjectMessage(unfinishedDirectCostScheduleItemsForSpreadCalculationCheck.UnfinishedDirectScheduleItemIds.Count(), projectId));
        }

        /// <summary>
        /// Adds one message for each hidden child item the check reports, built from the item id
        /// and line-number pair.
        /// </summary>
        private static void CheckForHiddenChildItems(Guid projectId,
            ConcurrentBag<ProjectMessage> projectMessages)
        {
            var hiddenDirectCostScheduleChildItemsForSpreadCalculationCheck = new HiddenDirectCostScheduleChildItemsForSpreadCalculationCheck(projectId);
            DomainChecks.Check(hiddenDirectCostScheduleChildItemsForSpreadCalculationCheck);
            if (hiddenDirectCostScheduleChildItemsForSpreadCalculationCheck.HiddenChildItemIds.IsNullOrEmpty())
            {
                return;
            }
            foreach (var hiddeChildWithLineNumber in hiddenDirectCostScheduleChildItemsForSpreadCalculationCheck.HiddenChildItemIds.Select(h => new HiddenDirectCostChildItemProjectMessage(h.Key, h.Value)))
            {
                projectMessages.Add(hiddeChildWithLineNumber);
            }
        }

        /// <summary>
        /// Adds one message for each zero-quantity provisional sum item the check reports, in the
        /// same way as the hidden-child check.
        /// </summary>
        private static void CheckForZeroQuantityProvisionalSumItems(Guid projectId,
            ConcurrentBag<ProjectMessage> projectMessages)
        {
            var zeroQuantityProvisionalSumItemCheck = new ZeroQuantityProvisionalSumItemCheck(projectId);
            DomainChecks.Check(zeroQuantityProvisionalSumItemCheck);
            if (zeroQuantityProvisionalSumItemCheck.ZeroQuantityProvisionalSumItemIds.IsNullOrEmpty())
            {
                return;
            }
            foreach (var hiddeChildWithLineNumber in zeroQuantityProvisionalSumItemCheck.ZeroQuantityProvisionalSumItemIds.Select(h => new ZeroQuantityProvisionalSumProjectMessage(h.Key, h.Value)))
            {
                projectMessages.Add(hiddeChildWithLineNumber);
            }
        }

        /// <summary>
        /// Sums the provisional sums of all items, roots and children alike, that have a quantity;
        /// a missing provisional sum counts as 0. For example, 1200 with a sales tax rate of 0.2
        /// and tax-inclusive values gives 1200 / 1.2 = 1000.
        /// </summary>
        private static decimal CalculateProvisionalSumTotal(IEnumerable<IDirectCostScheduleItem> directCostScheduleItems, Project project)
        {
            var projectProvisionalSumTotal = directCostScheduleItems.Where(i => i.Quantity.IsNotNullOrZero())
                .Sum(i => i.ProvisionalSum.GetValueOrDefault());

            if (!project.ProvisionalSumValuesAreInclusiveOfTax)
            {
                return projectProvisionalSumTotal;
            }

            return projectProvisionalSumTotal / (1 + project.SalesTaxRate);
        }

        /// <summary>
        /// Builds a lookup from column reference to item id to value for formulas. A column with a
        /// repeated reference overwrites the earlier one, and no user columns gives an empty
        /// lookup.
        /// </summary>
        private IDictionary<string, Dictionary<Guid, string>> GenerateLookup(IEnumerable<IDirectCostScheduleItem> items,
            IEnumerable<UserColumn> userColumns)
        {
            var result = new Dictionary<string, Dictionary<Guid, string>>();
            userColumns.ForEach(column =>
            {
                result[column.Reference] = items.ToDictionaryWithCapacity(i => i.Id, i =>
                {
                    // Every item must carry a value for every user column; one missing value
                    // throws and stops the whole calculation.
                    if (!i.UserColumnValues.TryGetValue(column.Id, out var result))
                    {
                        throw new ExpertEstimationException($"User Defined Column {column.Name} was not found on Direct Cost Schedule Line Number: {i.LineNumber}.");
                    }

                    return result;
                });
            });
            return result;
        }

        /// <summary>
        /// Loads the project's global defines into formula variables, including each define's
        /// reference.
        /// </summary>
        private GlobalVariables GetGlobalVariables(Guid projectId)
        {
            var globalDefineList = _globalDefineListRepository.GetForRead(projectId);
            var result = new GlobalVariables();
            foreach (var globalDefine in globalDefineList.Items)
            {
                result.SetValue(globalDefine.Name, globalDefine.Value, globalDefine.Description, globalDefine.Reference);
            }

            return result;
        }

        /// <summary>
        /// Same as GetGlobalVariables but for take-off defines, which carry no reference.
        /// </summary>
        private GlobalVariables GetTakeOffVariables(Guid projectId)
        {
            TakeOffDefineListResponse takeOffDefineList = _takeOffDefinesQueryDomainService.GetTakeOffDefines(projectId);
            var result = new GlobalVariables();
            foreach (var globalDefine in takeOffDefineList.TakeOffDefineList.TakeOffDefines)
            {
                result.SetValue(globalDefine.Name, globalDefine.Value, globalDefine.Description);
            }

            return result;
        }

        /// <summary>
        /// Builds the shared calculation context, evaluates the given items in parallel, and then
        /// does the roll-ups in a fixed order: effective exclusion, parent totals, resource-type
        /// totals and heading totals. Summation formulas come last, so they see finished totals but
        /// don't feed back into parent or heading totals. It returns null whenever cancellation is
        /// seen.
        /// </summary>
        private List<IDirectCostScheduleItemCalculationResult> Calculate(ProjectScheduledCalculationContext scheduledCalculationContext,
            Entities.DirectCostScheduleAggregate.DirectCostSchedule directCostSchedule,
            IReadOnlyCollection<IResourceCalculationResult> resourceResults,
            IDictionary<string, IMatrixCalculationResult> matrixItemsByMatrixNameAndLocation,
            ConcurrentBag<ProjectMessage> projectMessages,
            IEnumerable<IDirectCostScheduleItemCalculationResult> storedResults,
            IDictionary<string, Dictionary<Guid, string>> userValueLookup,
            Project project,
            IReadOnlyCollection<IDirectCostScheduleItem> itemsToCalculate)
        {
            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return null;
            }

            var itemResults = new ConcurrentDictionary<Guid, IDirectCostScheduleItemCalculationResult>();
            var summationItemsWithFormulas = new ConcurrentDictionary<IDirectCostScheduleItem, IFormula<DirectCostScheduleItemCalculationContext>>();
            var resourceResultSummaries = resourceResults.ToDictionaryWithCapacity(k => k.Id, k => (IResourceCalculationResultSummary)k);
            // Maps each resource result's Name to its Id; if two resources share a name the result
            // depends on ToDictionaryWithCapacity.
            var matrixNamesByMatrixId = resourceResults.ToDictionaryWithCapacity(r => r.Name, r => r.Id);
            var resourceUsageCalculator = new ResourceUsageCalculator(resourceResults.OfType<IBaseResourceCalculationResult>().ToArray());
            var globalVariables = GetGlobalVariables(scheduledCalculationContext.ProjectId);
            var takeOffVariables = GetTakeOffVariables(scheduledCalculationContext.ProjectId);

            // Only estimates referenced by the items being recalculated are loaded, along with
            // their calculation results for updating.
            var costEstimateIds = itemsToCalculate.Select(i => i.CostEstimateId).ToHashSet();
            var estimatesById = new ConcurrentDictionary<Guid, IUpdatableCostEstimate>(_costEstimatesQueryDomainService.GetCostEstimatesById(project.Id, costEstimateIds));
            var costEstimateCalculationResults = _directCostEstimateCalculationResultsUpdateDomainService.GetCostEstimateCalculationResultssByIdForUpdating(scheduledCalculationContext.ProjectId, costEstimateIds);

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return null;
            }

            var existingItemResults = storedResults.ToArray();

            // References are seeded from the stored results and then updated as new results
            // arrive, so item expressions can read other items' latest results.
            var itemReferencesById = directCostSchedule.ItemsById.Values.CreateItemReferences(existingItemResults);

            // itemResults is passed in empty and filled during the parallel step. Items that read
            // other items' results through this context see only what has been stored so far.
            var context = new DirectCostScheduleCalculationContext(
                scheduledCalculationContext,
                globalVariables,
                takeOffVariables,
                resourceResultSummaries,
                matrixNamesByMatrixId,
                matrixItemsByMatrixNameAndLocation,
                directCostSchedule.ItemsById,
                costEstimateCalculationResults,
                itemResults,
                userValueLookup,
                itemReferencesById,
                project.CalculateUnfinishedTotals,
                project.Id,
                projectMessages);

            var itemsByParentId = directCostSchedule.ItemsById.Values.GetItemsByParentId();
            var itemsByParentIdToCalculate = itemsToCalculate.GetItemsByParentId();

            // Runs CalculateItem for each item in parallel. Summation items are only collected
            // here and evaluated further down.
            itemsToCalculate.ExecuteAsParallelForEach(item => { CalculateItem(scheduledCalculationContext, projectMessages, item, summationItemsWithFormulas, estimatesById, context, itemResults, itemReferencesById, resourceResultSummaries); }, context.ProjectScheduledCalculationContext.CancellationToken);

            // Holds only this run's results, not the unchanged stored ones; effective exclusion
            // and parent totals work from this set.
            var allResultsById = itemResults.ToDictionaryWithCapacity(r => r.Key, r => (ICostScheduleItemCalculationResult)r.Value);

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return null;
            }

            SetEffectiveExclusion(itemsByParentIdToCalculate, allResultsById, context.CalculateUnfinishedItems);

            // Operator precedence makes this (not text-only AND allowed state AND contributing) OR
            // header item. A header item therefore keeps its result even when it is text-only or
            // unfinished.
            var itemIdsWithResults = directCostSchedule.ItemsById.Values
                .Where(i => i.Mode != CostScheduleItemMode.TextOnly &&
                            ((project.CalculateUnfinishedTotals || i.ItemState != CostScheduleItemState.Unfinished) && i.IsContributingItem)
                            || i.IsHeaderItem(itemsByParentId)).Select(i => i.Id)
                .ToArray();

            // Stored results that were not recalculated and whose item should still have a result;
            // results of items that no longer qualify are dropped from the merged set.
            var unchangedUpdatedResults = existingItemResults.Where(r => !itemResults.ContainsKey(r.Id) && itemIdsWithResults.Contains(r.Id)).ToArray();

            // Every current result by id: this run's plus the kept stored ones. It is also the
            // live dictionary the summation context reads.
            var allResults = new ConcurrentDictionary<Guid, IDirectCostScheduleItemCalculationResult>(itemResults.Values.Union(unchangedUpdatedResults).ToDictionaryWithCapacity(i => i.Id, i => i));

            var allResultsByIdForProjectMessages = allResults.ToDictionaryWithCapacity(r => r.Key, r => (ICostScheduleItemCalculationResult)r.Value);
            // Flags items that have children and carry resource usage of their own. Items that are
            // not standard and have no contributing formula are skipped.
            var parentItemsWithCostButNotContributingToCost = directCostSchedule.ItemsById.Values
                .Where(item =>
                {
                    if (!itemsByParentId.ContainsKey(item.Id))
                    {
                        // This is to make sure we try not to show items with NO cost (probably because they are empty spacer items) - these are included in other project messages.
                        return false;
                    }

                    if (item.Mode != CostScheduleItemMode.Standard && !item.IsContributingFormula)
                    {
                        // If the item doesn't contribute then we cant show the warning
                        return false;
                    }

                    return allResultsByIdForProjectMessages.ContainsKey(item.Id) &&
                           allResultsByIdForProjectMessages[item.Id].ResourceUsage.ResourceQuantities.Any();
                }).ToArray();

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return null;
            }

            foreach (var item in parentItemsWithCostButNotContributingToCost)
            {
                projectMessages.Add(new DirectCostScheduleParentItemHasCostProjectMessage(item.LineNumber, item.Id));
            }

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return null;
            }

            // Children are grouped by effective parent, so parent totals use the exclusions set
            // just above.
            CalculateParentTotals(directCostSchedule.ItemsById.Values.ToArray().GetItemsByEffectiveParentId(), allResultsById, allResultsByIdForProjectMessages, project.CalculateUnfinishedTotals, scheduledCalculationContext);

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return null;
            }

            // Only this run's results get resource-type totals here. Each result is changed
            // separately, so the parallel loop writes to no shared state.
            itemResults.ExecuteAsParallelForEach(
                result => { BuildResourceTypeTotals(project, result, resourceUsageCalculator); }, context.ProjectScheduledCalculationContext.CancellationToken);

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return null;
            }

            // Heading totals use all current results, so headings over items that were not
            // recalculated still add up.
            CalculateHeadingTotals(directCostSchedule.ItemsById.Values, allResults.Values.ToList(), directCostSchedule.ItemsById);

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return null;
            }

            if (summationItemsWithFormulas.Any())
            {
                Log.Verbose("[DCSCDS] Calculate - Summation Formula [Count: {SummationFormulaCount}]", summationItemsWithFormulas.Count);

                // A second context over allResults, not itemResults, so summation formulas see
                // every current result and the totals worked out above.
                var summationContext = new DirectCostScheduleCalculationContext(
                    scheduledCalculationContext,
                    globalVariables,
                    takeOffVariables,
                    resourceResultSummaries,
                    matrixNamesByMatrixId,
                    matrixItemsByMatrixNameAndLocation,
                    directCostSchedule.ItemsById,
                    costEstimateCalculationResults,
                    allResults,
                    userValueLookup,
                    itemReferencesById,
                    project.CalculateUnfinishedTotals,
                    project.Id,
                    projectMessages);

                // Ordered by line number, so a summation item can use the result of a summation
                // item placed earlier in the schedule.
                foreach (var itemToBeCalculated in summationItemsWithFormulas.OrderBy(kvp => kvp.Key.LineNumber)
                             .ToDictionaryWithCapacity(k => k.Key, v => v.Value))
                {
                    if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
                    {
                        return null;
                    }

                    var affectedEstimate = estimatesById.GetValueOrDefault(itemToBeCalculated.Key.CostEstimateId);
                    List<ProjectMessage> itemProjectMessages = new List<ProjectMessage>();

                    // The item is fetched again from the schedule; a summation item missing from
                    // it throws rather than being skipped.
                    if (!directCostSchedule.ItemsById.TryGetValue(itemToBeCalculated.Key.Id, out var item))
                    {
                        throw new DirectCostScheduleItemNotFoundException(itemToBeCalculated.Key.Id);
                    }

                    // The formula parsed in CalculateItem is reused, so it isn't parsed a second
                    // time.
                    var result = _directCostScheduleItemCalculator.Calculate(summationContext, item, affectedEstimate, itemProjectMessages, itemToBeCalculated.Value);

                    if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
                    {
                        return null;
                    }

                    foreach (var itemProjectMessage in itemProjectMessages)
                    {
                        projectMessages.Add(itemProjectMessage);
                    }

                    // Summation results skipped both resource-type steps, so both are run here for
                    // each one.
                    CalculateResourceTypeTotals(result, resourceResultSummaries);
                    BuildResourceTypeTotals(project, new KeyValuePair<Guid, IDirectCostScheduleItemCalculationResult>(result.Id, result), resourceUsageCalculator);

                    // Written to both dictionaries, so the item appears among the returned results
                    // and later summation items can read it.
                    itemResults.AddOrUpdate(result.Id, result);
                    allResults.AddOrUpdate(result.Id, result);

                    // Update result in item references lookup in case another child item head has an expression referencing the calculated result of this item
                    if (itemReferencesById.ContainsKey(itemToBeCalculated.Key.Id))
                    {
                        itemReferencesById[itemToBeCalculated.Key.Id].UpdateResult(result);
                    }
                    else
                    {
                        itemReferencesById.Add(itemToBeCalculated.Key.Id,
                            new CostScheduleItemCalculationContextReference<IDirectCostScheduleItem, IDirectCostScheduleItemCalculationResult>(itemToBeCalculated.Key, result));
                    }
                }
            }

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return null;
            }

            // Adds one message for each matrix item the check reports as assigned more than once.
            AddProjectMessagesForMultipleAllocationsOfMatrixItems(context.ProjectId, projectMessages);

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return null;
            }

            // Only recalculated results are returned, including summation items; the caller merges
            // them with the stored ones.
            return itemResults.Values.ToList();
        }

        /// <summary>
        /// Sets both totals to the sum, over base resource types, of direct totals that exclude
        /// resources with sell rates. One uses the cost-estimate usage and the other the item's own
        /// usage, under the project's sell-rate setting.
        /// </summary>
        private static void BuildResourceTypeTotals(Project project, KeyValuePair<Guid, IDirectCostScheduleItemCalculationResult> result,
            ResourceUsageCalculator resourceUsageCalculator)
        {
            result.Value.CostEstimateTotalExcludingResourcesWithSellRates = resourceUsageCalculator.GetBaseResourceTypeDirectTotalsWithoutSellRates(result.Value.CostEstimateResourceUsage, project.SpreadCalculatorSettings.CalculateResourceSellRateType).Values.Sum();
            result.Value.EstimatedTotalExcludingResourcesWithSellRates = resourceUsageCalculator.GetBaseResourceTypeDirectTotalsWithoutSellRates(result.Value.ResourceUsage, project
                .SpreadCalculatorSettings.CalculateResourceSellRateType).Values.Sum();
        }

        /// <summary>
        /// Parses the item's formula and either defers it as a summation formula or calculates it
        /// at once. An invalid formula adds an exception message but the item is still calculated
        /// with that formula, and a null formula is passed on as null.
        /// </summary>
        private void CalculateItem(ProjectScheduledCalculationContext scheduledCalculationContext, ConcurrentBag<ProjectMessage> projectMessages, IDirectCostScheduleItem item,
            ConcurrentDictionary<IDirectCostScheduleItem, IFormula<DirectCostScheduleItemCalculationContext>> summationItemsWithFormulas,
            ConcurrentDictionary<Guid, IUpdatableCostEstimate> estimatesById, IDirectCostScheduleCalculationContext context,
            ConcurrentDictionary<Guid, IDirectCostScheduleItemCalculationResult> itemResults,
            IDictionary<Guid, CostScheduleItemCalculationContextReference<IDirectCostScheduleItem, IDirectCostScheduleItemCalculationResult>> itemReferencesById,
            IDictionary<Guid, IResourceCalculationResultSummary> resourceResultSummaries)
        {
            var rawFormula = _formulaFactory.Create(item.Formula, false);
            if (rawFormula is not null)
            {
                if (!rawFormula.IsValid)
                {
                    var projectMessage = new DirectCostScheduleExceptionProjectMessage(ProjectMessageSource.DirectCostSchedule, rawFormula.CalculationError.Format(),
                        rawFormula.CalculationError.InnermostExceptionMessage(), item.Id, item.LineNumber);
                    projectMessages.Add(projectMessage);
                }

                // Only valid summation formulas are deferred; an invalid one falls through and is
                // calculated now.
                if (rawFormula.IsValid && rawFormula.IsSummationFormula)
                {
                    summationItemsWithFormulas.AddOrUpdate(item, rawFormula);
                    return;
                }
            }

            var affectedEstimate = estimatesById.GetValueOrDefault(item.CostEstimateId);
            // Messages are gathered in a local list and then added to the shared bag, so the item
            // calculator never touches the concurrent bag.
            List<ProjectMessage> itemProjectMessages = new List<ProjectMessage>();
            var result = _directCostScheduleItemCalculator.Calculate(context, item, affectedEstimate, itemProjectMessages, rawFormula);

            // A cancelled run drops this item's result instead of storing it.
            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return;
            }

            foreach (var itemProjectMessage in itemProjectMessages)
            {
                projectMessages.Add(itemProjectMessage);
            }

            itemResults.AddOrUpdate(result.Id, result);

            // Update result in item references lookup in case another child item head has an expression referencing the calculated result of this item
            if (itemReferencesById.ContainsKey(item.Id))
            {
                itemReferencesById[item.Id].UpdateResult(result);
            }
            else
            {
                itemReferencesById.Add(item.Id, new CostScheduleItemCalculationContextReference<IDirectCostScheduleItem, IDirectCostScheduleItemCalculationResult>(item, result));
            }


            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Base-class step, run for each non-summation item as soon as its result exists;
            // summation items run it in the deferred loop.
            CalculateResourceTypeTotals(result, resourceResultSummaries);
        }

        /// <summary>
        /// Adds the zero-total message when at least one item is standard or has a contributing
        /// formula and the total excluding hidden items is zero. An empty schedule never gets this
        /// message.
        /// </summary>
        private void DoesDirectScheduleValueTotalToZero(Guid projectId, IEnumerable<IDirectCostScheduleItem> directCostScheduleItems, decimal directTotalExcludingHidden, ConcurrentBag<ProjectMessage> projectMessages)
        {
            if (directCostScheduleItems.Any(csi=>csi.Mode == CostScheduleItemMode.Standard||csi.IsContributingFormula) && directTotalExcludingHidden.IsZero())
            {
                projectMessages.Add(new DirectTotalOfZeroProjectMessage(projectId));
            }
        }

        /// <summary>
        /// The check reports matrix items used by more than one schedule item; each one reported
        /// gets its own message.
        /// </summary>
        private void AddProjectMessagesForMultipleAllocationsOfMatrixItems(Guid projectId, ConcurrentBag<ProjectMessage> projectMessages)
        {
            var check = new AreMatrixItemsSharedCheck(projectId);
            DomainChecks.Check(check);
            if (!check.MatrixItemIdentifiersByMatrixItemId.Any())
            {
                return;
            }

            foreach (var message in check.MatrixItemIdentifiersByMatrixItemId
                         .Select(kvp => new MatrixItemAssignedMultipleTimesProjectMessage(kvp.Value, kvp.Key))
                         .ToArray())
            {
                projectMessages.Add(message);
            }
        }

        /// <summary>
        /// Groups the items under their headings using the id lookup, then applies the base-class
        /// heading totals to the given results.
        /// </summary>
        private void CalculateHeadingTotals(IEnumerable<IDirectCostScheduleItem> itemsToCalculate, List<IDirectCostScheduleItemCalculationResult> itemResults,
            IDictionary<Guid, IDirectCostScheduleItem> itemLookup)
        {
            var headingItemsToUpdate = itemsToCalculate.GetItemsByHeading(itemLookup);
            CalculateHeadingTotals(headingItemsToUpdate, itemResults);
        }

        /// <summary>
        /// Called with root items only. It sums stored results that are not summations for
        /// contributing roots included in calculations. For example, a visible root at 100, a
        /// hidden root at 40 and a summation root at 500 give Total 140 and HiddenTotal 40.
        /// </summary>
        private void CalculateTotal(IReadOnlyCollection<IDirectCostScheduleItem> directCostScheduleItems, IDirectCostScheduleCalculationResults directCostScheduleResults, Project project)
        {
            var contributingItemIds = directCostScheduleItems.Where(i => i.IsContributingItem && i.IsRoot && i.IsIncludedInCalculations(project.CalculateUnfinishedTotals)).Select(r => r.Id).ToHashSet();
            var results = directCostScheduleResults.ItemsById.Values.Where(r => !r.IsSummation && contributingItemIds.Contains(r.Id)).ToArray();
            directCostScheduleResults.Total = results.Sum(i => i.EstimatedTotal.GetValueOrDefault());
            directCostScheduleResults.HiddenTotal = results.Where(i=>i.IsHidden).Sum(i => i.EstimatedTotal.GetValueOrDefault());
            // Usage is cleared before it is re-added, so the totals reflect only the current root
            // results and are not added on top of the previous run.
            directCostScheduleResults.MatrixItemUsage.Clear();
            directCostScheduleResults.MatrixItemUsage.AddQuantities(results.Select(x => x.MatrixItemUsage), 1m, 1m);
            directCostScheduleResults.ResourceUsage.Clear();
            directCostScheduleResults.ResourceUsage.AddQuantities(results.Select(x => x.ResourceUsage), 1m, false);
            var carbonFactorsById = results.Select(x => x.CombinedCarbonFactorUsage).MergeDecimalLookups();
            directCostScheduleResults.SetCarbonFactorTotals(carbonFactorsById);
            // The anticipated total is worked out by the base class from the root items and every
            // stored result, not only the contributing ones chosen above.
            directCostScheduleResults.AnticipatedTotal =
                    CalculateAnticipatedTotal(directCostScheduleItems, directCostScheduleResults.ItemsById.Values, project.CalculateUnfinishedTotals);
        }
    }
}
