/*
 * Recalculates a project's overhead cost schedule and saves only the item results that differ from
 * the stored ones. The public Calculate loads the schedule, the project, the prior results and the
 * resource and matrix results. It then hands them to a private Calculate, which works out items in
 * a first pass while deferring those with a summation formula, rolls up parent, resource-type and
 * heading totals, and finally evaluates the deferred summation items in line-number order. The new
 * results are merged with untouched stored ones, compared, written with the schedule total and
 * raised as domain facts. Project messages gathered in a shared ConcurrentBag are reconciled with
 * the stored ones in a callback registered on the unit of work.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Calculations.Helpers;
using Calretec.ExpertEstimation.Calculations.ResultComparers;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Calculators;
using Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems.Overhead;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CostSchedule;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Exceptions.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.ProjectMessageTypes.OverheadCostSchedule;
using Calretec.ExpertEstimation.Utils;
using Serilog;
using Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.OverheadCostSchedule
{
    /// <summary>
    /// The attribute ties the service to the OverheadCostSchedule scheduled calculation type.
    /// Helpers called here without a receiver, such as GetItemsToCalculate, SetEffectiveExclusion,
    /// CalculateParentTotals, CalculateResourceTypeTotals and CalculateAnticipatedTotal, come from
    /// the base class.
    /// </summary>
    [Attributes.Calculates(ScheduledCalculationType.OverheadCostSchedule)]
    public class OverheadCostScheduleCalculatorDomainService : CostScheduleCalculatorDomainService, IOverheadCostScheduleCalculatorDomainService, IDoCalculations
    {
        private readonly IGlobalDefineListRepository _globalDefineListRepository;
        private readonly ITakeOffDefinesQueryDomainService _takeOffDefinesQueryDomainService;
        private readonly IResourceScheduleCalculationResultsRepository _resourceScheduleCalculationResultsRepository;
        private readonly IMatricesCalculationResultsRepository _matricesCalculationResultsRepository;
        private readonly IOverheadCostScheduleItemCalculator _overheadCostScheduleItemCalculator;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        /// <summary>
        /// Decides whether a recalculated item result counts as changed. Only results it reports as
        /// different, or that were not stored before, cause a write and are raised as facts.
        /// </summary>
        private readonly IResultComparer<IOverheadCostScheduleItemCalculationResult> _overheadCostScheduleItemCalculationResultComparer;
        private readonly IProjectRepository _projectRepository;
        /// <summary>
        /// Supplies the timestamp stored as LastCalculated, and only when changed results are
        /// written.
        /// </summary>
        private readonly Func<DateTimeOffset> _systemTime;
        /// <summary>
        /// Turns each item's formula text into a formula object. A null formula from it is passed
        /// on to the item calculator as is.
        /// </summary>
        private readonly IFormulaFactory<OverheadCostScheduleItemCalculationContext> _formulaFactory;
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        private readonly IOverheadCostEstimateCalculationResultsUpdateDomainService _costEstimateCalculationResultsUpdateDomainService;
        private readonly IOverheadCostEstimatesQueryDomainService _costEstimatesQueryDomainService;

        /// <summary>
        /// The unit of work goes to the base class, and this class uses it through UnitOfWork both
        /// to get the write copy of results and to register the message callback. Every other
        /// dependency is only stored.
        /// </summary>
        public OverheadCostScheduleCalculatorDomainService(
            IUnitOfWork unitOfWork,
            IGlobalDefineListRepository globalDefineListRepository,
            ITakeOffDefinesQueryDomainService takeOffDefinesQueryDomainService,
            IResourceScheduleCalculationResultsRepository resourceScheduleCalculationResultsRepository,
            IMatricesCalculationResultsRepository matricesCalculationResultsRepository,
            IOverheadCostScheduleItemCalculator overheadCostScheduleItemCalculator,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IDirectCostScheduleRepository directCostScheduleRepository,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            IResultComparer<IOverheadCostScheduleItemCalculationResult> overheadCostScheduleItemCalculationResultComparer,
            IProjectRepository projectRepository,
            Func<DateTimeOffset> systemTime,
            IFormulaFactory<OverheadCostScheduleItemCalculationContext> formulaFactory,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService,
            IProjectMessageManagementDomainService projectMessageManagementDomainService,
            IOverheadCostEstimatesQueryDomainService costEstimatesQueryDomainService,
            IOverheadCostEstimateCalculationResultsUpdateDomainService costEstimateCalculationResultsUpdateDomainService) : base(unitOfWork)
        {
            _globalDefineListRepository = globalDefineListRepository;
            _takeOffDefinesQueryDomainService = takeOffDefinesQueryDomainService;
            _resourceScheduleCalculationResultsRepository = resourceScheduleCalculationResultsRepository;
            _matricesCalculationResultsRepository = matricesCalculationResultsRepository;
            _overheadCostScheduleItemCalculator = overheadCostScheduleItemCalculator;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _directCostScheduleRepository = directCostScheduleRepository;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _overheadCostScheduleItemCalculationResultComparer = overheadCostScheduleItemCalculationResultComparer;
            _projectRepository = projectRepository;
            _systemTime = systemTime;
            _formulaFactory = formulaFactory;
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
            _costEstimatesQueryDomainService = costEstimatesQueryDomainService;
            _costEstimateCalculationResultsUpdateDomainService = costEstimateCalculationResultsUpdateDomainService;
        }

        /// <summary>
        /// Entry point for a scheduled run. Cancellation is polled between stages, and a
        /// cancellation seen at any of these checks returns before results are written or the
        /// message callback is registered.
        /// </summary>
        public void Calculate(ProjectScheduledCalculationContext scheduledCalculationContext)
        {
            Log.Debug("[OCSCDS] - Calculate - Started");

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested) return;

            Guid projectId = scheduledCalculationContext.ProjectId;

            OverheadCostScheduleCalculationResults overheadCostScheduleResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId);
            ResourceScheduleCalculationResults resourceScheduleResults = _resourceScheduleCalculationResultsRepository.GetForRead(projectId);
            // Matrix results are keyed by MatrixName only, which is the key the item calculator
            // receives in its context.
            Dictionary<string, IMatrixCalculationResult> matrixItemsByMatrixNameAndLocation = _matricesCalculationResultsRepository.GetForRead(projectId).ItemsById.Values.ToDictionaryWithCapacity(r => r.MatrixName, r => (IMatrixCalculationResult)r);

            Entities.OverheadCostScheduleAggregate.OverheadCostSchedule overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(projectId);
            var project = _projectRepository.GetForRead(projectId);

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested) return;

            // The items chosen for this run. The message callback later uses their ids and line
            // numbers to decide which stored messages this run supersedes.
            var itemsToCalculate = GetItemsToCalculate(scheduledCalculationContext, overheadCostSchedule.ItemsById, overheadCostScheduleResults.ItemsById.Values.ToArray());

            // Receives messages from the unfinished-items check and from every item calculation,
            // including the per-item callbacks, so a thread-safe bag is used.
            var projectMessages = new ConcurrentBag<ProjectMessage>();

            //Run a check for the items stuck in a calculating state and if there are any - add project message.
            CheckForUnfinishedItems(projectId, projectMessages);

            // The private Calculate returns null when it sees cancellation, and the check right
            // after this call stops the method before that null is used.
            List<IOverheadCostScheduleItemCalculationResult> allResults = Calculate(
                scheduledCalculationContext: scheduledCalculationContext,
                overheadCostSchedule: overheadCostSchedule,
                resourceResults: resourceScheduleResults.ItemsById.Values.ToArray(),
                matrixItemsByMatrixNameAndLocation: matrixItemsByMatrixNameAndLocation,
                projectMessages: projectMessages,
                currentResults: overheadCostScheduleResults.ItemsById.Values.ToArray(),
                userValueLookup: GenerateLookup(overheadCostSchedule.ItemsById.Values, project.ProjectUserColumns.ScheduleUserColumns),
                project: project,
                itemsToCalculate: itemsToCalculate);

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested) return;

            // Results are read again from the repository, so the comparison baseline is what is
            // stored now and not the copy read before calculating.
            OverheadCostScheduleCalculationResults persistedOverheadCostScheduleResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(projectId);
            IDictionary<Guid, IOverheadCostScheduleItemCalculationResult> originalValues = persistedOverheadCostScheduleResults.ItemsById;
            var itemsIdsThatChanged = allResults.Select(csi => csi.Id).ToHashSet();
            var scheduleItemIds = overheadCostSchedule.ItemsById.Keys.ToHashSet();
            // Merges stored results for items still in the schedule, minus those recalculated now,
            // with the fresh results, so stored results for deleted items drop out. For example,
            // with stored {A,B,C}, schedule {A,B} and recalculated {B'}, the merge is {A,B'}.
            var newOrUpdatedItemResults = originalValues.TryGetMany(scheduleItemIds).Where(r => !itemsIdsThatChanged.Contains(r.Id)).Union(allResults).ToArray();
            Dictionary<Guid, IOverheadCostScheduleItemCalculationResult> newValues = newOrUpdatedItemResults.ToDictionaryWithCapacity(x => x.Id);
            // An entry counts as changed if its id was not stored before or if the comparer
            // reports it differs from the stored one. In the example, A is compared with itself
            // and B' with B, so only B' can be reported.
            IOverheadCostScheduleItemCalculationResult[] itemResultsThatChanged = newValues.Select(newValuePair => new { newValuePair, oldValue = originalValues.TryGetValue(newValuePair.Key, out var y) ? y : null }).Where(a => !originalValues.ContainsKey(a.newValuePair.Key) || _overheadCostScheduleItemCalculationResultComparer.AreResultsDifferent(a.oldValue, a.newValuePair.Value)).Select(a => a.newValuePair.Value).ToArray();

            // Stored results whose ids are no longer present, C in the example, are rebuilt from
            // just id, cost estimate result id, type, state and quantity. They are then added to
            // the changed set so that their removal is raised too.
            OverheadCostScheduleItemCalculationResult[] removedResults = originalValues.Where(result => !newValues.ContainsKey(result.Key)).Select(r => new OverheadCostScheduleItemCalculationResult(r.Value.Id, r.Value.CostEstimateCalculationResultId, r.Value.ItemType, r.Value.ItemState, r.Value.Quantity)).ToArray();

            var resultIdsThatChanged = itemResultsThatChanged.Select(r => r.Id).ToHashSet();
            // Every merged result with a non-blank formula error goes into the summary fact below,
            // whether or not it changed.
            var resultsThatContainErrors = newOrUpdatedItemResults.Where(r => !string.IsNullOrWhiteSpace(r.FormulaError)).ToArray();
            IOverheadCostScheduleItemCalculationResult[] allChangedResults = itemResultsThatChanged.Union(removedResults).ToArray();

            // When nothing changed or was removed, results and total are not rewritten,
            // LastCalculated keeps its old value and no facts are raised. The message callback is
            // still registered.
            if (allChangedResults.Any())
            {
                //If changes then persist
                OverheadCostScheduleCalculationResults overheadCostScheduleCalculationResultsForWrite = _overheadCostScheduleCalculationResultsRepository.GetForWrite(projectId, UnitOfWork);
                // The stored item results are replaced with the merged set, which drops removed
                // ones, before the total is computed from the write copy.
                overheadCostScheduleCalculationResultsForWrite.ReplaceItemResults(newOrUpdatedItemResults.ToArray());
                // Only root items are passed, and CalculateTotal applies its own IsRoot filter as
                // well.
                CalculateTotal(overheadCostScheduleItems: overheadCostSchedule.ItemsById.Values.Where(i => i.IsRoot).ToArray(), overheadCostScheduleResults: overheadCostScheduleCalculationResultsForWrite, calculateUnfinishedTotals: project.CalculateUnfinishedTotals);
                overheadCostScheduleCalculationResultsForWrite.LastCalculated = _systemTime();

                // One ShardChanged fact is raised per changed or removed result, and a single
                // summary fact follows them.
                foreach (IOverheadCostScheduleItemCalculationResult result in allChangedResults)
                {
                    DomainFacts.Raise(new ShardChanged(result));
                }

                // The summary carries the changed and removed results, the schedule items whose
                // ids match a changed (not removed) result, and the formula errors by item id.
                DomainFacts.Raise(new OverheadCostScheduleResultsCalculated(projectId, allChangedResults, overheadCostSchedule.ItemsById.Values.Where(r => resultIdsThatChanged.Contains(r.Id)).ToArray(), resultsThatContainErrors.ToDictionaryWithCapacity(r => r.Id, r => r.FormulaError)));
            }

            // The lambda captures itemsToCalculate and the projectMessages bag, so the messages
            // added during calculation are the ones reconciled here. This call only registers the
            // callback, and the unit of work decides when it runs.
            UnitOfWork.AddProjectMessageUpdateCallback(() =>
            {
                // Stored messages from both overhead sources are the starting point. Those
                // belonging to items recalculated in this run are discarded, because this run has
                // produced their replacements in the bag.
                List<ProjectMessage> calculationProjectMessages = _projectMessagesQueryDomainService.GetProjectMessagesForSources(projectId, new[] { ProjectMessageSource.OverheadCostSchedule_Exception, ProjectMessageSource.OverheadCostSchedule });

                int[] lineNumbersBeingCalculated = itemsToCalculate.Select(i => i.LineNumber).ToArray();
                Guid[] itemIdsBeingCalculated = itemsToCalculate.Select(i => i.Id).ToArray();

                // By operator precedence this reads as "has a non-null line number that was
                // calculated, or has an entity id that was calculated". A line-numbered message
                // with a null line number can therefore still match through its entity id.
                OverheadCostScheduleProjectMessageWithLineNumber[] previousItemExceptionProjectMessagesForCalculatedItems = calculationProjectMessages.Where(pm => pm is OverheadCostScheduleProjectMessageWithLineNumber).Cast<OverheadCostScheduleProjectMessageWithLineNumber>().Where(pm => pm.LineNumber != null && lineNumbersBeingCalculated.Contains((int)pm.LineNumber) || itemIdsBeingCalculated.Contains(pm.EntityId)).ToArray();

                // Messages from the plain OverheadCostSchedule source are matched by entity id
                // only.
                ProjectMessage[] previousGenericItemExceptionProjectMessagesForCalculatedItems = calculationProjectMessages.Where(pm => pm.Source == ProjectMessageSource.OverheadCostSchedule && itemIdsBeingCalculated.Contains(pm.EntityId)).ToArray();

                calculationProjectMessages.RemoveRange(previousItemExceptionProjectMessagesForCalculatedItems);
                calculationProjectMessages.RemoveRange(previousGenericItemExceptionProjectMessagesForCalculatedItems);

                // Stored unfinished-items messages are dropped, because CheckForUnfinishedItems
                // puts a fresh one in the bag whenever unfinished items exist.
                RemoveGenericCalculationProjectMessages(calculationProjectMessages);

                // Surviving stored messages are added to the bag, so messages for items not
                // calculated in this run carry over unchanged.
                foreach (var pm in calculationProjectMessages)
                {
                    projectMessages.Add(pm);
                }

                // The bag is split by source. Messages whose source is OverheadCostSchedule
                // replace that source, and every other message in the bag replaces the
                // OverheadCostSchedule_Exception source.
                ProjectMessage[] thisCalculationProjectMessages = projectMessages.Where(p => p.Source == ProjectMessageSource.OverheadCostSchedule).ToArray();

                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(projectId, ProjectMessageSource.OverheadCostSchedule, thisCalculationProjectMessages);
                _projectMessageManagementDomainService.ReplaceMessagesForProjectSource(projectId, ProjectMessageSource.OverheadCostSchedule_Exception, projectMessages.Except(thisCalculationProjectMessages).ToArray());
            });
        }

        /// <summary>
        /// Removes from the list, in place, every message whose runtime type is exactly
        /// UnfinishedOverheadCostItemProjectMessage.
        /// </summary>
        private void RemoveGenericCalculationProjectMessages(List<ProjectMessage> projectMessages)
        {
            // The match is on the calvetro type, so subclasses of
            // UnfinishedOverheadCostItemProjectMessage are not removed.
            projectMessages.Remove(pm => pm.GetType() == typeof(UnfinishedOverheadCostItemProjectMessage));
        }

        /// <summary>
        /// Run a check for the items stuck in a calculating state and if there are any - add project message
        /// </summary>
        private static void CheckForUnfinishedItems(Guid projectId, ConcurrentBag<ProjectMessage> projectMessages)
        {
            // After DomainChecks.Check, the check's UnfinishedOverheadScheduleItemIds is read. A
            // null or empty set adds no message.
            var unfinishedOverheadCostScheduleItemsForSpreadCalculationCheck = new UnfinishedOverheadCostScheduleItemsForSpreadCalculationCheck(projectId);

            DomainChecks.Check(unfinishedOverheadCostScheduleItemsForSpreadCalculationCheck);

            if (unfinishedOverheadCostScheduleItemsForSpreadCalculationCheck.UnfinishedOverheadScheduleItemIds.IsNullOrEmpty()) return;

            // The message carries only the number of unfinished items and the project id, not the
            // item ids.
            projectMessages.Add(new UnfinishedOverheadCostItemProjectMessage(unfinishedOverheadCostScheduleItemsForSpreadCalculationCheck.UnfinishedOverheadScheduleItemIds.Count(), projectId));
        }

        /// <summary>
        /// Builds a lookup from column reference to item id to cell value, covering every schedule
        /// item and not only those being calculated. For example, a column with reference "U1" and
        /// items P and Q holding "x" and "y" gives {"U1": {P:"x", Q:"y"}}. With no user columns the
        /// lookup is empty.
        /// </summary>
        private IDictionary<string, Dictionary<Guid, string>> GenerateLookup(IEnumerable<IOverheadCostScheduleItem> items, IEnumerable<UserColumn> userColumns)
        {
            Dictionary<string, Dictionary<Guid, string>> result = new Dictionary<string, Dictionary<Guid, string>>();

            userColumns.ForEach(column =>
            {
                // Assignment through the indexer means a later column with the same reference
                // replaces an earlier one.
                result[column.Reference] = items.ToDictionaryWithCapacity(i => i.Id, i =>
                {
                    if (!i.UserColumnValues.TryGetValue(column.Id, out var val))
                    {
                        // The first item missing a value for a column throws, naming the column
                        // and line number. The call site builds this lookup as an argument, so the
                        // exception leaves Calculate before any item is calculated.
                        throw new ExpertEstimationException($"User Defined Column {column.Name} was not found on Overhead Cost Schedule Line Number: {i.LineNumber}.");
                    }

                    return val;
                });
            });

            return result;
        }

        /// <summary>
        /// The estimated totals passed in hold only non-summation, non-excluded direct cost
        /// results, and the user columns are handed to the builder as IUserColumn.
        /// </summary>
        private IReadOnlyDictionary<string, IReadOnlyDictionary<Guid, DirectCostItemColumnData>> GenerateDirectCostLookup(
            IReadOnlyCollection<IDirectCostScheduleItem> items,
            IReadOnlyCollection<UserColumn> userColumns,
            IReadOnlyDictionary<Guid, decimal> estimatedTotals)
        {
            return DirectCostUserColumnLookupBuilder.Build(items, (IReadOnlyCollection<IUserColumn>)userColumns, estimatedTotals);
        }

        /// <summary>
        /// Copies every global define, including its reference, into a fresh GlobalVariables set.
        /// </summary>
        private GlobalVariables GetGlobalVariables(Guid projectId)
        {
            GlobalDefines globalDefines = _globalDefineListRepository.GetForRead(projectId);

            var globalVariables = new GlobalVariables();

            foreach (var globalDefine in globalDefines.Items)
                globalVariables.SetValue(globalDefine.Name, globalDefine.Value, globalDefine.Description, globalDefine.Reference);

            return globalVariables;
        }

        /// <summary>
        /// Copies every take-off define into a fresh GlobalVariables set, storing name, value and
        /// description without a reference.
        /// </summary>
        private GlobalVariables GetTakeOffVariables(Guid projectId)
        {
            var takeOffDefines = _takeOffDefinesQueryDomainService.GetTakeOffDefines(projectId);
            var globalVariables = new GlobalVariables();
            foreach (var takeOffDefine in takeOffDefines.TakeOffDefineList.TakeOffDefines)
                globalVariables.SetValue(takeOffDefine.Name, takeOffDefine.Value, takeOffDefine.Description);

            return globalVariables;
        }

        /// <summary>
        /// The order of stages matters. Summation items are evaluated last, against
        /// combinedItemResults, after parent, resource-type and heading totals have been applied to
        /// the first-pass and carried-over results.
        /// </summary>
        private List<IOverheadCostScheduleItemCalculationResult> Calculate(
            ProjectScheduledCalculationContext scheduledCalculationContext,
            Entities.OverheadCostScheduleAggregate.OverheadCostSchedule overheadCostSchedule,
            IReadOnlyCollection<IResourceCalculationResult> resourceResults,
            IDictionary<string, IMatrixCalculationResult> matrixItemsByMatrixNameAndLocation,
            ConcurrentBag<ProjectMessage> projectMessages,
            IReadOnlyCollection<IOverheadCostScheduleItemCalculationResult> currentResults,
            IDictionary<string, Dictionary<Guid, string>> userValueLookup,
            Project project,
            IReadOnlyCollection<IOverheadCostScheduleItem> itemsToCalculate)
        {
            // Null is returned on cancellation here and at each later check, and the caller stops
            // on its own cancellation check.
            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested) return null;

            var itemResults = new ConcurrentDictionary<Guid, IOverheadCostScheduleItemCalculationResult>();
            var summationItemsWithFormulas = new ConcurrentDictionary<IOverheadCostScheduleItem, IFormula<OverheadCostScheduleItemCalculationContext>>();

            // Resource results are indexed two ways for the contexts: summaries by id and ids by
            // resource name.
            var resourceResultsSummaries = resourceResults.ToDictionaryWithCapacity(k => k.Id, k => (IResourceCalculationResultSummary)k);

            Dictionary<string, Guid> resourceIdByNameLookup = resourceResults.ToDictionaryWithCapacity(r => r.Name, r => r.Id);
            ResourceUsageCalculator resourceUsageCalculator = new ResourceUsageCalculator(resourceResults.OfType<IBaseResourceCalculationResult>().ToArray());

            DirectCostScheduleCalculationResults directCostScheduleCalculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(scheduledCalculationContext.ProjectId);
            var directCostSchedule = _directCostScheduleRepository.GetForRead(scheduledCalculationContext.ProjectId);
            // Direct cost results are reduced to id and estimated total. For example, X with 50, Y
            // with no total and a summation S give {X:50, Y:0}, since S and effectively excluded
            // results are left out and a missing total counts as 0.
            var estimatedTotals = directCostScheduleCalculationResults.ItemsById.Values
                .Where(r => !r.IsSummation && !r.IsEffectivelyExcluded)
                .ToDictionaryWithCapacity(r => r.Id, r => r.EstimatedTotal.GetValueOrDefault());
            var directCostLookup = GenerateDirectCostLookup(directCostSchedule.ItemsById.Values.ToArray(), project.ProjectUserColumns.ScheduleUserColumns, estimatedTotals);
            GlobalVariables globalVariablesContext = GetGlobalVariables(scheduledCalculationContext.ProjectId);
            GlobalVariables takeOffVariablesContext = GetTakeOffVariables(scheduledCalculationContext.ProjectId);

            // Only the global and take-off variable sets are supplied, and the other constructor
            // slots are passed null.
            var variables = new Variables(
                globalVariablesContext,
                null,
                null,
                takeOffVariablesContext,
                null,
                null);

            // Cost estimates and their result records are loaded only for estimates referenced by
            // the items being calculated. An item whose estimate is not returned gets null from
            // GetValueOrDefault.
            HashSet<Guid> costEstimateIds = itemsToCalculate.Select(i => i.CostEstimateId).ToHashSet();
            var estimatesById = new ConcurrentDictionary<Guid, IUpdatableCostEstimate>(_costEstimatesQueryDomainService.GetCostEstimatesById(project.Id, costEstimateIds, false));
            IDictionary<Guid, ICostEstimateCalculationResult> costEstimateCalculationResults = _costEstimateCalculationResultsUpdateDomainService.GetCostEstimateCalculationResultssByIdForUpdating(scheduledCalculationContext.ProjectId, costEstimateIds);

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested) return null;

            // Concurrent Updates - do not set anything you don't intend to be modified inside the context below
            IDictionary<Guid, CostScheduleItemCalculationContextReference<IOverheadCostScheduleItem, IOverheadCostScheduleItemCalculationResult>> itemReferencesById = ScheduleItemExtensions.CreateItemReferences(overheadCostSchedule.ItemsById.Values, currentResults);
            // The first-pass context reads itemResults, which starts empty and fills as items
            // finish, and it receives the project id.
            OverheadCostScheduleCalculationContext context = new OverheadCostScheduleCalculationContext(scheduledCalculationContext, variables, resourceResultsSummaries, resourceIdByNameLookup, matrixItemsByMatrixNameAndLocation, overheadCostSchedule.ItemsById, costEstimateCalculationResults, itemResults, userValueLookup, directCostScheduleCalculationResults, itemReferencesById, project.CalculateUnfinishedTotals, scheduledCalculationContext.ProjectId, projectMessages, directCostLookup);
            IDictionary<Guid, IOverheadCostScheduleItem[]> itemsByParentId = overheadCostSchedule.ItemsById.Values.GetItemsByParentId();
            // parentChildItems groups only the items being calculated, while itemsByParentId
            // covers the whole schedule.
            IDictionary<Guid, IOverheadCostScheduleItem[]> parentChildItems = itemsToCalculate.GetItemsByParentId();
            //Process all items apart from those that include summation functions which are done afterwards
            itemsToCalculate.ExecuteAsParallelForEach(item => CalculateItem(scheduledCalculationContext, projectMessages, item, summationItemsWithFormulas, estimatesById, context, itemResults, itemReferencesById, resourceResultsSummaries), scheduledCalculationContext.CancellationToken);

            // Snapshot of first-pass results only. It feeds effective exclusion and is the first
            // result set given to parent totals.
            Dictionary<Guid, ICostScheduleItemCalculationResult> allResultsById = itemResults.ToDictionaryWithCapacity(r => r.Key, r => (ICostScheduleItemCalculationResult)r.Value);

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested) return null;

            SetEffectiveExclusion(parentChildItems, allResultsById, context.CalculateUnfinishedItems);

            // By precedence, an item qualifies if it is not text-only, is contributing, and is
            // either not unfinished or unfinished totals are enabled. Any header item also
            // qualifies, whatever its mode or state.
            Guid[] itemIdsWithResults = overheadCostSchedule.ItemsById.Values.Where(i => i.Mode != CostScheduleItemMode.TextOnly && ((project.CalculateUnfinishedTotals || i.ItemState != CostScheduleItemState.Unfinished) && i.IsContributingItem) || i.IsHeaderItem(itemsByParentId)).Select(i => i.Id).ToArray();
            // Stored results for qualifying items that were not recalculated in this run are
            // carried over, so parent and heading totals still see them.
            var unidentifiedCurrentResults = currentResults.Where(r => !itemResults.ContainsKey(r.Id) && itemIdsWithResults.Contains(r.Id)).ToArray();
            var combinedItemResults = new ConcurrentDictionary<Guid, IOverheadCostScheduleItemCalculationResult>(itemResults.Values.Union(unidentifiedCurrentResults).ToDictionaryWithCapacity(i => i.Id, i => i));
            Dictionary<Guid, ICostScheduleItemCalculationResult> allResultsByIdIncludingUnidentifiedResults = combinedItemResults.ToDictionaryWithCapacity(r => r.Key, r => (ICostScheduleItemCalculationResult)r.Value);
            // Items that have children, are Standard mode or a contributing formula, and whose own
            // result uses any resource quantity each get a warning message.
            IOverheadCostScheduleItem[] itemsThatHaveCosts = overheadCostSchedule.ItemsById.Values.Where(item => itemsByParentId.ContainsKey(item.Id) && (item.Mode == CostScheduleItemMode.Standard || item.IsContributingFormula) && allResultsByIdIncludingUnidentifiedResults.ContainsKey(item.Id) && allResultsByIdIncludingUnidentifiedResults[item.Id].ResourceUsage.ResourceQuantities.Any()).ToArray();

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested) return null;

            foreach (var item in itemsThatHaveCosts)
            {
                projectMessages.Add(new OverheadCostScheduleParentItemHasCostProjectMessage(item.LineNumber, item.Id));
            }

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested) return null;

            // Children are grouped by effective parent id. Parent totals receive both the
            // first-pass results and the set that includes carried-over stored results.
            IDictionary<Guid, IOverheadCostScheduleItem[]> overheadCostScheduleItemsByParentId = overheadCostSchedule.ItemsById.Values.ToArray().GetItemsByEffectiveParentId();
            CalculateParentTotals(overheadCostScheduleItemsByParentId, allResultsById, allResultsByIdIncludingUnidentifiedResults, project.CalculateUnfinishedTotals, scheduledCalculationContext);

            //Once all further dependent calculations have been completed - add resource type totals
            itemResults.ExecuteAsParallelForEach(result => BuildResourceTypeTotals(project, result, resourceUsageCalculator), scheduledCalculationContext.CancellationToken);

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested) return null;

            // Heading totals run over combinedItemResults, so carried-over results count as well.
            CalculateHeadingTotals(overheadCostSchedule.ItemsById.Values.ToArray(), combinedItemResults.Values.ToList(), overheadCostSchedule.ItemsById);

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested) return null;

            if (summationItemsWithFormulas.Any())
            {
                Log.Verbose("[OCSCDS] Calculate - Summation Formula [Count: {SummationFormulaCount}]", summationItemsWithFormulas.Count);

                // Built from the same inputs as the first context, except that item results come
                // from combinedItemResults and a new Guid takes the place of the project id.
                OverheadCostScheduleCalculationContext summationCalculationContext = new OverheadCostScheduleCalculationContext(scheduledCalculationContext, variables, resourceResultsSummaries, resourceIdByNameLookup, matrixItemsByMatrixNameAndLocation, overheadCostSchedule.ItemsById, costEstimateCalculationResults, combinedItemResults, userValueLookup, directCostScheduleCalculationResults, itemReferencesById, project.CalculateUnfinishedTotals, Guid.NewGuid(), projectMessages, directCostLookup);
                // Deferred summation items are ordered by line number. Each result is written into
                // combinedItemResults, the same dictionary this context was given.
                IOrderedEnumerable<KeyValuePair<IOverheadCostScheduleItem, IFormula<OverheadCostScheduleItemCalculationContext>>> summationOrderedItems = summationItemsWithFormulas.OrderBy(kvp => kvp.Key.LineNumber);

                foreach (var summationItem in summationOrderedItems.ToDictionaryWithCapacity(s => s.Key, s => s.Value))
                {
                    if (scheduledCalculationContext.CancellationToken.IsCancellationRequested) return null;

                    // Each deferred item is fetched again by id from the schedule. A missing id
                    // throws OverheadCostScheduleItemNotFoundException, which ends the run.
                    if (!overheadCostSchedule.ItemsById.TryGetValue(summationItem.Key.Id, out var item))
                    {
                        throw new OverheadCostScheduleItemNotFoundException(summationItem.Key.Id);
                    }

                    IUpdatableCostEstimate costEstimate = estimatesById.GetValueOrDefault(summationItem.Key.CostEstimateId);

                    List<ProjectMessage> calculationMessages = new List<ProjectMessage>();

                    //Recalculate with summations
                    IOverheadCostScheduleItemCalculationResult calculationResult = _overheadCostScheduleItemCalculator.Calculate(
                        parentContext: summationCalculationContext,
                        item: item,
                        costEstimate: costEstimate,
                        projectMessages: calculationMessages,
                        formula: summationItem.Value);

                    if (scheduledCalculationContext.CancellationToken.IsCancellationRequested) return null;

                    foreach (var calculationProjectMessage in calculationMessages)
                    {
                        projectMessages.Add(calculationProjectMessage);
                    }

                    // Resource type totals are computed and built here for each summation result,
                    // since the earlier parallel pass over itemResults ran before this result
                    // existed.
                    CalculateResourceTypeTotals(calculationResult, resourceResultsSummaries);
                    BuildResourceTypeTotals(project, new KeyValuePair<Guid, IOverheadCostScheduleItemCalculationResult>(calculationResult.Id, calculationResult), resourceUsageCalculator);

                    // The result goes into itemResults, which is returned, and into
                    // combinedItemResults. Its context reference is then updated, or added if none
                    // exists yet.
                    itemResults.AddOrUpdate(calculationResult.Id, calculationResult);
                    combinedItemResults.AddOrUpdate(calculationResult.Id, calculationResult);

                    if (itemReferencesById.ContainsKey(summationItem.Key.Id))
                    {
                        itemReferencesById[summationItem.Key.Id].UpdateResult(calculationResult);
                    }
                    else
                    {
                        itemReferencesById.Add(summationItem.Key.Id, new CostScheduleItemCalculationContextReference<IOverheadCostScheduleItem, IOverheadCostScheduleItemCalculationResult>(summationItem.Key, calculationResult));
                    }
                }
            }

            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested) return null;

            // The returned list holds first-pass and summation results only. The caller merges the
            // stored results for items not recalculated back in.
            return itemResults.Values.ToList();
        }

        /// <summary>
        /// Sums the per-resource-type totals that exclude resources with sell rates, using the
        /// project's sell-rate setting. The sums are stored on the result object itself, once for
        /// its own resource usage and once for its cost estimate resource usage.
        /// </summary>
        private static void BuildResourceTypeTotals(Project project, KeyValuePair<Guid, IOverheadCostScheduleItemCalculationResult> result, ResourceUsageCalculator resourceUsageCalculator)
        {
            result.Value.EstimatedTotalExcludingResourcesWithSellRates = resourceUsageCalculator.GetBaseResourceTypeDirectTotalsWithoutSellRates(result.Value.ResourceUsage, project.SpreadCalculatorSettings.CalculateResourceSellRateType).Values.Sum();
            result.Value.CostEstimateTotalExcludingResourcesWithSellRates = resourceUsageCalculator.GetBaseResourceTypeDirectTotalsWithoutSellRates(result.Value.CostEstimateResourceUsage, project.SpreadCalculatorSettings.CalculateResourceSellRateType).Values.Sum();
        }

        private void CalculateItem(ProjectScheduledCalculationContext scheduledCalculationContext, ConcurrentBag<ProjectMessage> projectMessages, IOverheadCostScheduleItem item,
            ConcurrentDictionary<IOverheadCostScheduleItem, IFormula<OverheadCostScheduleItemCalculationContext>> summationItemsWithFormulas,
            ConcurrentDictionary<Guid, IUpdatableCostEstimate> estimatesById,
            OverheadCostScheduleCalculationContext context,
            ConcurrentDictionary<Guid, IOverheadCostScheduleItemCalculationResult> itemResults,
            IDictionary<Guid, CostScheduleItemCalculationContextReference<IOverheadCostScheduleItem, IOverheadCostScheduleItemCalculationResult>> itemReferencesById,
            Dictionary<Guid, IResourceCalculationResultSummary> resourceResultsSummaries)
        {
            // The formula may be null here. Such items still reach the item calculator, with a
            // null formula.
            IFormula<OverheadCostScheduleItemCalculationContext> formula = _formulaFactory.Create(item.Formula);

            if (formula is not null)
            {
                // An invalid formula adds an exception message, but the item is still calculated
                // with it. Only a valid summation formula defers the item.
                if (!formula.IsValid)
                {
                    var projectMessage = new OverheadCostScheduleExceptionProjectMessage(ProjectMessageSource.OverheadCostSchedule_Exception, formula.CalculationError.Format(), formula.CalculationError.InnermostExceptionMessage(), item.Id, item.LineNumber);
                    projectMessages.Add(projectMessage);
                }

                if (formula.IsValid && formula.IsSummationFormula)
                {
                    // A deferred item gets no result and no context reference in this pass. It
                    // returns before the calculator runs.
                    summationItemsWithFormulas.AddOrUpdate(item, formula);
                    return;
                }
            }

            IUpdatableCostEstimate costEstimate = estimatesById.GetValueOrDefault(item.CostEstimateId);

            // Messages are collected in a local list and copied into the shared bag only if the
            // run was not cancelled meanwhile.
            List<ProjectMessage> calculationMessages = new List<ProjectMessage>();
            IOverheadCostScheduleItemCalculationResult calculationResult = _overheadCostScheduleItemCalculator.Calculate(
                parentContext: context,
                item: item,
                costEstimate: costEstimate,
                projectMessages: calculationMessages,
                formula: formula);

            // When cancellation arrives during the item calculation, its result and messages are
            // discarded.
            if (scheduledCalculationContext.CancellationToken.IsCancellationRequested) return;

            foreach (var calculationProjectMessage in calculationMessages)
            {
                projectMessages.Add(calculationProjectMessage);
            }

            itemResults.AddOrUpdate(calculationResult.Id, calculationResult);

            // The reference map is a plain IDictionary, so an existing reference is updated and a
            // missing one is added.
            if (itemReferencesById.ContainsKey(item.Id))
            {
                itemReferencesById[item.Id].UpdateResult(calculationResult);
            }
            else
            {
                itemReferencesById.Add(item.Id, new CostScheduleItemCalculationContextReference<IOverheadCostScheduleItem, IOverheadCostScheduleItemCalculationResult>(item, calculationResult));
            }

            // Resource type totals for the item are computed as soon as its result is recorded.
            CalculateResourceTypeTotals(calculationResult, resourceResultsSummaries);
        }

        private void CalculateHeadingTotals(IOverheadCostScheduleItem[] itemsToCalculate, List<IOverheadCostScheduleItemCalculationResult> itemResults, IDictionary<Guid, IOverheadCostScheduleItem> itemsById)
        {
            // Items are grouped under their heading items using the full item map, and the
            // grouping goes to the base overload.
            IDictionary<IOverheadCostScheduleItem, IOverheadCostScheduleItem[]> headingItemsById = itemsToCalculate.GetItemsByHeading(itemsById);
            CalculateHeadingTotals(headingItemsById, itemResults);
        }

        /// <summary>
        /// Only root, contributing items included under the unfinished-totals setting count, and
        /// their results must not be summations. A missing EstimatedTotal counts as 0. For example,
        /// roots A=100 and B with no total, plus a summation root S, give a Total of 100.
        /// </summary>
        public static void CalculateTotal(IReadOnlyCollection<IOverheadCostScheduleItem> overheadCostScheduleItems, IOverheadCostScheduleCalculationResults overheadCostScheduleResults, bool calculateUnfinishedTotals)
        {
            var contributingItemIds = overheadCostScheduleItems.Where(i => i.IsContributingItem && i.IsRoot && i.IsIncludedInCalculations(calculateUnfinishedTotals)).Select(r => r.Id).ToHashSet();
            IOverheadCostScheduleItemCalculationResult[] nonSummationContributingResults = overheadCostScheduleResults.ItemsById.Values.Where(r => !r.IsSummation && contributingItemIds.Contains(r.Id)).ToArray();
            overheadCostScheduleResults.Total = nonSummationContributingResults.Sum(i => i.EstimatedTotal.GetValueOrDefault());
            // The usage collections are cleared before adding, so calling this again on the same
            // results does not double the quantities.
            overheadCostScheduleResults.MatrixItemUsage.Clear();
            overheadCostScheduleResults.MatrixItemUsage.AddQuantities(nonSummationContributingResults.Select(x => x.MatrixItemUsage), 1, 1);
            overheadCostScheduleResults.ResourceUsage.Clear();
            overheadCostScheduleResults.ResourceUsage.AddQuantities(nonSummationContributingResults.Select(x => x.ResourceUsage), 1);

            // Per-result carbon factor lookups are merged into one lookup, which sets the carbon
            // totals.
            var combinedCarbonFactorUsage = nonSummationContributingResults.Select(x => x.CombinedCarbonFactorUsage).MergeDecimalLookups();
            overheadCostScheduleResults.SetCarbonFactorTotals(combinedCarbonFactorUsage);
            // The anticipated total receives every item passed in and every stored result, not
            // just the non-summation contributing set.
            overheadCostScheduleResults.AnticipatedTotal = CalculateAnticipatedTotal(overheadCostScheduleItems, overheadCostScheduleResults.ItemsById.Values, calculateUnfinishedTotals);
        }
    }
}
