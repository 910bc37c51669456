/*
 * Applies user edits to items of one project's overhead cost schedule: user column values, item
 * numbers, descriptions, question and managed defines, and moves of lines. Each public method
 * first loads the schedule for writing through the repository with the shared UnitOfWork, then
 * finds items by id in ItemsById. It then changes the item directly, passes the work to the cost
 * estimate update service or the move property updater, and raises domain facts so other handlers
 * can react. Validation failures are gathered per item in the response instead of escaping, and
 * MoveItems refuses any move that would leave a child behind without its parent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Facts.ManagedDefines;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public partial class OverheadCostScheduleItemUpdateDomainService : DomainServiceThatWritesAggregates, IOverheadCostScheduleItemUpdateDomainService
    {
        /// <summary>
        /// Collaborators given through the constructor; in this class body the methods use the
        /// schedule repository, the move property updater and the cost estimate update service.
        /// </summary>
        private readonly IApplyProrata _prorataApplier;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly ICostScheduleItemReInsertDomainService _costScheduleItemReInsertDomainService;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IMatricesRepository _matricesRepository;
        private readonly IGlobalDefinesQueryDomainService _globalDefineQueryDomainService;
        private readonly ITakeOffDefinesQueryDomainService _takeOffDefineQueryDomainService;
        private readonly IOverheadCostEstimateAggregateRepository _costEstimateAggregateRepository;
        private readonly IFormulaFactory<OverheadCostScheduleItemCalculationContext> _formulaFactory;
        private readonly ICostScheduleLineFormulaExecutor _costScheduleLineFormulaExecutor;
        private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;
        private readonly IEffectiveParentQueryDomainService _effectiveParentQueryDomainService;
        private readonly IChildScheduleItemFinder<IOverheadCostScheduleItem> _childFinder;
        private readonly IUndoableOperationManager _undoableOperationManager;
        private readonly IMoveScheduleLinePropertyUpdater _moveScheduleLinePropertyUpdater;
        private readonly IOverheadCostEstimatesUpdateDomainService _costEstimatesUpdateDomainService;
        private readonly IOverheadCostEstimateCalculationResultsQueryDomainService _costEstimateCalculationResultsQueryDomainService;
        private readonly IManagedDefinesDtoDomainService _managedDefineDtoDomainService;

        /// <summary>
        /// The unit of work goes to the base class, which exposes it as UnitOfWork; every
        /// GetForWrite and QueueMessage call here uses that same instance, so all changes from one
        /// call belong to one unit of work.
        /// </summary>
        public OverheadCostScheduleItemUpdateDomainService(
            IUnitOfWork unitOfWork,
            IApplyProrata prorataApplier,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            ICostScheduleItemReInsertDomainService costScheduleItemReInsertDomainService,
            IOverheadCostEstimateAggregateRepository costEstimateAggregateRepository,
            IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            IMatricesRepository matricesRepository,
            IGlobalDefinesQueryDomainService globalDefineQueryDomainService,
            ITakeOffDefinesQueryDomainService takeOffDefineQueryDomainService,
            IFormulaFactory<OverheadCostScheduleItemCalculationContext> formulaFactory,
            ICostScheduleLineFormulaExecutor costScheduleLineFormulaExecutor,
            IProjectPropertiesDomainService projectPropertiesDomainService,
            IEffectiveParentQueryDomainService effectiveParentQueryDomainService,
            IChildScheduleItemFinder<IOverheadCostScheduleItem> childFinder,
            IUndoableOperationManager undoableOperationManager,
            IMoveScheduleLinePropertyUpdater moveScheduleLinePropertyUpdater,
            IOverheadCostEstimatesUpdateDomainService costEstimatesUpdateDomainService,
            IOverheadCostEstimateCalculationResultsQueryDomainService costEstimateCalculationResultsQueryDomainService,
            IManagedDefinesDtoDomainService managedDefineDtoDomainService) : base(unitOfWork)
        {
            _prorataApplier = prorataApplier;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _costScheduleItemReInsertDomainService = costScheduleItemReInsertDomainService;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _matricesRepository = matricesRepository;
            _globalDefineQueryDomainService = globalDefineQueryDomainService;
            _takeOffDefineQueryDomainService = takeOffDefineQueryDomainService;
            _costEstimateAggregateRepository = costEstimateAggregateRepository;
            _formulaFactory = formulaFactory;
            _costScheduleLineFormulaExecutor = costScheduleLineFormulaExecutor;
            _projectPropertiesDomainService = projectPropertiesDomainService;
            _effectiveParentQueryDomainService = effectiveParentQueryDomainService;
            _childFinder = childFinder;
            _undoableOperationManager = undoableOperationManager;
            _moveScheduleLinePropertyUpdater = moveScheduleLinePropertyUpdater;
            _costEstimatesUpdateDomainService = costEstimatesUpdateDomainService;
            _costEstimateCalculationResultsQueryDomainService = costEstimateCalculationResultsQueryDomainService;
            _managedDefineDtoDomainService = managedDefineDtoDomainService;
        }

        /// <summary>
        /// Sets one user column value per request on items of the loaded schedule and reports
        /// per-item failures in the response rather than throwing for them.
        /// </summary>
        public UpdateOverheadCostScheduleItemUserColumnValuesResponse UpdateUserColumnValues(Guid projectId, int clientId,
            IEnumerable<UpdateOverheadCostScheduleItemUserColumnValueRequestDto> requests)
        {
            var costSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateOverheadCostScheduleItemUserColumnValuesResponse();

            // Each request runs in a lambda, so the return inside it only skips the current
            // request and the loop goes on with the next one.
            requests.ForEach(request =>
            {
                // An unknown item id throws here, which stops the remaining requests. The item
                // number and description updates instead record the failure and return.
                if (!costSchedule.ItemsById.TryGetValue(request.Id, out var scheduleItem))
                {
                    throw new OverheadCostScheduleItemNotFoundException(request.Id);
                }

                try
                {
                    // A column that the item no longer holds is reported as a failure and never
                    // set. For example, a request for a deleted column id gets the message below,
                    // and the item is left as it was.
                    if (!scheduleItem.UserColumnValues.ContainsKey(request.ColumnId))
                    {
                        response.FailedUpdatedItems.Add(scheduleItem.Id, new[] { "User Column no longer exists." });
                        return;
                    }

                    scheduleItem.SetUserColumnValue(projectId, request.ColumnId, request.Value);
                }
                catch (ValidationException ex)
                {
                    // Validation errors from SetUserColumnValue become the failure message for
                    // that item, so one bad value does not stop the other requests.
                    response.FailedUpdatedItems.Add(scheduleItem.Id, new[] { ex.Message });
                }
            });

            return response;
        }

        /// <summary>
        /// Question defines belong to the item's cost estimate, so the item is only used to find
        /// its CostEstimateId before the save is passed on.
        /// </summary>
        public SaveQuestionDefinesForScheduleItemResponse SaveQuestionDefines(Guid projectId, QuestionDefineListDto data, Guid scheduleItemId)
        {
            var response = new SaveQuestionDefinesForScheduleItemResponse();

            var costSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            // A missing item gives a rejected response with a reason instead of an exception, and
            // nothing is saved or raised.
            if (!costSchedule.ItemsById.TryGetValue(scheduleItemId, out var scheduleItem))
            {
                response.ReasonsWhySaveWasRejected = new List<string>{ "Unable to find Schedule Item that belongs to this Cost Estimate." };
                return response;
            }

            var questionDefines = _costEstimatesUpdateDomainService.SaveQuestionDefines(projectId,
                scheduleItem.CostEstimateId, data.QuestionDefines.ToArray());

            // The fact carries the defines returned by the save call, not the incoming request
            // data.
            DomainFacts.Raise(
                new OverheadCostScheduleItemQuestionDefinesUpdated(projectId, scheduleItemId, questionDefines));

            return response;
        }

        /// <summary>
        /// Works like SaveQuestionDefines, but raises a second fact after the item-level one. That
        /// fact is tagged with the overhead cost schedule calculation type.
        /// </summary>
        public SaveManagedDefinesResponse SaveManagedDefines(Guid projectId, ManagedDefineListDto data, Guid scheduleItemId)
        {
            var response = new SaveManagedDefinesResponse();

            var costSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            if (!costSchedule.ItemsById.TryGetValue(scheduleItemId, out var scheduleItem))
            {
                response.ReasonsWhySaveWasRejected = new List<string>{ "Unable to find Schedule Item that belongs to this Cost Estimate." };
                return response;
            }

            var managedDefines = _costEstimatesUpdateDomainService.SaveManagedDefines(projectId,
                scheduleItem.CostEstimateId, data.ManagedDefines.ToArray());

            DomainFacts.Raise(
                new OverheadCostScheduleItemManagedDefinesUpdated(projectId, scheduleItemId, managedDefines));
            DomainFacts.Raise(
                new ManagedDefinesUpdated(projectId, true, ScheduledCalculationType.OverheadCostSchedule));

            return response;
        }

        /// <summary>
        /// Applies item numbers in request order. Items before a missing id are already changed
        /// when the method returns early.
        /// </summary>
        public UpdateOverheadCostScheduleItemNumberResponse UpdateItemNumbers(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemItemNumberRequestDto> requests)
        {
            var costSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateOverheadCostScheduleItemNumberResponse();

            foreach (var request in requests)
            {
                // An unknown id ends the whole batch here, so any requests after it are never
                // tried.
                if (!costSchedule.ItemsById.TryGetValue(request.Id, out var scheduleItem))
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn't exist" });
                    return response;
                }

                try
                {
                    scheduleItem.SetItemNumber(projectId, request.ItemNumber);
                }
                catch (ValidationException ex)
                {
                    response.FailedUpdatedItems.Add(scheduleItem.Id, new[] { ex.Message });
                    // On a rejected number, a message with the item's ItemNumber, read after the
                    // failed set, is queued on the unit of work. Clients can then show the value
                    // the item still holds.
                    UnitOfWork.QueueMessage(new OverheadCostScheduleItemNumbersChangedMessage(projectId, clientId)
                    {
                        ItemNumbersByItemId = new Dictionary<Guid, string> { { scheduleItem.Id, scheduleItem.ItemNumber } }
                    });
                }
            }

            return response;
        }

        /// <summary>
        /// Same flow as UpdateItemNumbers, but for descriptions: it stops at the first unknown id,
        /// and a rejected description queues a change message with the item's current Description.
        /// </summary>
        public UpdateOverheadCostScheduleDescriptionResponse UpdateDescriptions(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemDescriptionRequestDto> requests)
        {
            var costSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateOverheadCostScheduleDescriptionResponse();

            foreach (var request in requests)
            {
                if (!costSchedule.ItemsById.TryGetValue(request.Id, out var scheduleItem))
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn't exist" });
                    return response;
                }

                try
                {
                    scheduleItem.SetDescription(projectId, request.Description);
                }
                catch (ValidationException ex)
                {
                    response.FailedUpdatedItems.Add(scheduleItem.Id, new[] { ex.Message });
                    UnitOfWork.QueueMessage(new CostScheduleItemDescriptionChangedMessage(projectId, clientId, scheduleItem.Id,
                        scheduleItem.Description));
                }
            }

            return response;
        }

        /// <summary>
        /// Moves the requested items to a new line position. It returns revert details for every
        /// item whose properties changed, or a flagged response when the move would orphan
        /// children.
        /// </summary>
        public OverheadCostScheduleMoveResponse MoveItems(Guid projectId, OverheadCostScheduleMoveRequest request)
        {
            var costSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var scheduleItems = costSchedule.ItemsById.Values.ToArray();
            // The orphan check runs before any change, so a rejected move leaves the schedule
            // untouched and the response holds null details.
            if (GetItemsThatWillBeOrphansBeforeMove(request.CostScheduleItemIds.ToArray(), scheduleItems).Any())
            {
                return new OverheadCostScheduleMoveResponse(null)
                {
                    WillLeaveOrphanChildItems = true
                };
            }

            // The requested line number is resolved once, so the parent lookup and the updater
            // both work from the same target line.
            var targetLineNumber = costSchedule.ItemsById.Values.ResolveValidTargetLineNumber(request.LineNumber);
            // The new parent is the parent that a line inserted at the target position would get.
            var newParentId = costSchedule.ItemsById.Values.GetInsertLineParentId(targetLineNumber);
            // The updater returns a map keyed by affected item id; its values are what the caller
            // needs to undo the move, and the map is returned as is.
            var affectedIdsToRevertDetails = _moveScheduleLinePropertyUpdater.UpdateLinesForMove(projectId,
                request.CostScheduleItemIds, targetLineNumber, costSchedule.ItemsById, newParentId);

            // Only ids that still resolve to schedule items are turned into items for the facts
            // below.
            var affectedItems = costSchedule.ItemsById.TryGetMany(affectedIdsToRevertDetails.Keys).ToList();
            // Parent changes are announced in bulk before the general items-updated fact is raised
            // for the same items.
            RaiseBulkParentIdChangeFact(projectId, affectedItems);

            DomainFacts.Raise(new OverheadCostScheduleItemsUpdated(projectId, affectedItems));

            return new OverheadCostScheduleMoveResponse(affectedIdsToRevertDetails);
        }

        /// <summary>
        /// Returns items that are not being moved but whose parent either is being moved or is not
        /// among the items staying behind. Worked example: with A at the root, B a child of A, and
        /// C a child of B, moving only A leaves B and C. B's parent A is gone, so the result is
        /// [B]. Moving A and B returns [C]. Moving all three returns an empty list. Root items,
        /// whose ParentId is Guid.Empty, are never returned.
        /// </summary>
        private static List<IOverheadCostScheduleItem> GetItemsThatWillBeOrphansBeforeMove(
            Guid[] idsToMove, IOverheadCostScheduleItem[] scheduleItems)
        {
            // Find any items that aren't moved
            var nonMovedItems = scheduleItems.Where(i => !idsToMove.Contains(i.Id)).ToArray();
            // Any nonmoved items with parents
            var nonMovedChildren = nonMovedItems.Where(i => i.ParentId != Guid.Empty).ToList();

            // If the parent is not also a nonmoved item, the item will be left as an orphan.
            return nonMovedChildren.Where(i => !nonMovedItems.Any(nmi => nmi.Id == i.ParentId)).ToList();
        }
    }
}
