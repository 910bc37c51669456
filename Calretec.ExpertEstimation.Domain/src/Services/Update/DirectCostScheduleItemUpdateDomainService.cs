/*
 * Applies batches of client edits to the items of a project's direct cost schedule and reports any
 * rejected requests per item id. Most batch methods load the schedule once with GetForWrite under
 * the shared UnitOfWork, find each target in ItemsById and call the item's own setter, collecting
 * failures in the response's FailedUpdatedItems. The question and managed define saves read the
 * schedule only to find the item's CostEstimateId, then pass the defines to the cost estimates
 * update service and raise domain facts. MoveItems first refuses any move that would leave
 * children without their parent, then has the line updater renumber and re-parent the lines and
 * raises facts for the moved items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Facts.ManagedDefines;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CostSchedule;
using Calretec.ExpertEstimation.Domain.Services.Clipboard;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public partial class DirectCostScheduleItemUpdateDomainService : DomainServiceThatWritesAggregates, IDirectCostScheduleItemUpdateDomainService
    {
        /// <summary>
        /// Collaborators injected through the constructor; the methods below call the schedule
        /// repository, the undo manager, the line move updater and the cost estimates update
        /// service directly.
        /// </summary>
        private readonly IApplyProrata _prorataApplier;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly ICostScheduleItemReInsertDomainService _costScheduleItemReInsertDomainService;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;
        private readonly IFormulaFactory<DirectCostScheduleItemCalculationContext> _formulaFactory;
        private readonly IMatricesRepository _matricesRepository;
        private readonly ICostScheduleQuantityCalculatorDomainService _costScheduleQuantityCalculatorDomainService;
        private readonly IProjectPropertiesDomainService _projectPropertiesDomainService;
        private readonly IEffectiveParentQueryDomainService _effectiveParentQueryDomainService;
        private readonly IChildScheduleItemFinder<IDirectCostScheduleItem> _childFinder;
        private readonly IUndoableOperationManager _undoableOperationManager;
        private readonly IMoveScheduleLinePropertyUpdater _moveScheduleLinePropertyUpdater;
        private readonly IDirectCostEstimatesUpdateDomainService _costEstimatesUpdateDomainService;
        private readonly IDirectCostEstimateAggregateRepository _costEstimateAggregateRepository;
        private readonly IDirectCostEstimateCalculationResultsQueryDomainService _costEstimateCalculationResultsQueryDomainService;
        private readonly IManagedDefinesDtoDomainService _managedDefinesDtoDomainService;
        private readonly ICostScheduleItemClipboardDomainService _costScheduleItemClipboardDomainService;

        /// <summary>
        /// Only stores its dependencies; the unit of work goes to the base class, and the methods
        /// use it as UnitOfWork for write loads and queued messages.
        /// </summary>
        public DirectCostScheduleItemUpdateDomainService(
            IUnitOfWork unitOfWork,
            IApplyProrata prorataApplier,
            IDirectCostScheduleRepository directCostScheduleRepository,
            ICostScheduleItemReInsertDomainService costScheduleItemReInsertDomainService,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository,
            IResourceScheduleRepository resourceScheduleRepository,
            IFormulaFactory<DirectCostScheduleItemCalculationContext> formulaFactory,
            IMatricesRepository matricesRepository,
            ICostScheduleQuantityCalculatorDomainService costScheduleQuantityCalculatorDomainService,
            IProjectPropertiesDomainService projectPropertiesDomainService,
            IEffectiveParentQueryDomainService effectiveParentQueryDomainService, IChildScheduleItemFinder<IDirectCostScheduleItem> childFinder, IUndoableOperationManager undoableOperationManager, IMoveScheduleLinePropertyUpdater moveScheduleLinePropertyUpdater, IDirectCostEstimatesUpdateDomainService costEstimatesUpdateDomainService, IDirectCostEstimateAggregateRepository costEstimateAggregateRepository, IDirectCostEstimateCalculationResultsQueryDomainService costEstimateCalculationResultsQueryDomainService, IManagedDefinesDtoDomainService managedDefinesDtoDomainService, ICostScheduleItemClipboardDomainService costScheduleItemClipboardDomainService)
            : base(unitOfWork)
        {
            _prorataApplier = prorataApplier;
            _directCostScheduleRepository = directCostScheduleRepository;
            _costScheduleItemReInsertDomainService = costScheduleItemReInsertDomainService;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
            _formulaFactory = formulaFactory;
            _matricesRepository = matricesRepository;
            _costScheduleQuantityCalculatorDomainService = costScheduleQuantityCalculatorDomainService;
            _projectPropertiesDomainService = projectPropertiesDomainService;
            _effectiveParentQueryDomainService = effectiveParentQueryDomainService;
            _childFinder = childFinder;
            _undoableOperationManager = undoableOperationManager;
            _moveScheduleLinePropertyUpdater = moveScheduleLinePropertyUpdater;
            _costEstimatesUpdateDomainService = costEstimatesUpdateDomainService;
            _costEstimateAggregateRepository = costEstimateAggregateRepository;
            _costEstimateCalculationResultsQueryDomainService = costEstimateCalculationResultsQueryDomainService;
            _managedDefinesDtoDomainService = managedDefinesDtoDomainService;
            _costScheduleItemClipboardDomainService = costScheduleItemClipboardDomainService;
        }

        /// <summary>
        /// Sets user column values one request at a time; a request fails for an unknown item, for
        /// a column the item no longer holds, or when the setter throws a ValidationException, and
        /// the response returns with every failure recorded.
        /// </summary>
        public UpdateDirectCostScheduleItemUserColumnValuesResponse UpdateUserColumnValues(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemUserColumnValueRequestDto> requests)
        {
            var persistedDomainData = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var response = new UpdateDirectCostScheduleItemUserColumnValuesResponse();

            requests.ForEach(request =>
            {
                // An unknown id is reported for that request, and the rest of the batch still runs.
                if (!persistedDomainData.ItemsById.TryGetValue(request.Id, out var item))
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { "Unable to find Schedule Item that the change has been requested against." });
                    return;
                }

                try
                {
                    // The column must already be a key in the item's map, so a request naming a
                    // column the item lacks is reported and does not add a value.
                    if (!item.UserColumnValues.ContainsKey(request.ColumnId))
                    {
                        response.FailedUpdatedItems.Add(item.Id, new[] { "User Column no longer exists." });
                        return;
                    }
                    // A ValidationException from the setter is caught below and reported for this
                    // item only; any other exception type is not caught and ends the whole batch.
                    item.SetUserColumnValue(projectId, request.ColumnId, request.Value);
                }
                catch (ValidationException validationException)
                {
                    response.FailedUpdatedItems.Add(item.Id, new[] { validationException.Message });
                }
            });

            return response;
        }

        /// <summary>
        /// Applies anticipated values in request order; unlike the user column update, the first
        /// unknown id returns the response at once, so earlier requests stay applied and later ones
        /// are not tried.
        /// </summary>
        public UpdateDirectCostScheduleItemAnticipatedValueResponse UpdateAnticipatedValues(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemAnticipatedValueRequestDto> requests)
        {
            var persistedDomainData = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateDirectCostScheduleItemAnticipatedValueResponse();

            foreach (var request in requests)
            {
                if (!persistedDomainData.ItemsById.TryGetValue(request.Id, out var original))
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { "Unable to find Schedule Item that the change has been requested against." });
                    return response;
                }

                // Value and value type are handed over together, so the item checks them as a
                // pair; there is no catch here, so a throw from the setter ends the batch.
                original.SetAnticipatedValue(projectId, request.AnticipatedValue, request.AnticipatedValueType);
            }
            return response;
        }

        /// <summary>
        /// The schedule is read with GetForRead, not GetForWrite, because the defines are stored
        /// against the cost estimate the item points to, through the cost estimates update service,
        /// and not on the item itself.
        /// </summary>
        public SaveQuestionDefinesForScheduleItemResponse SaveQuestionDefines(Guid projectId, QuestionDefineListDto data, Guid scheduleItemId)
        {
            var response = new SaveQuestionDefinesForScheduleItemResponse();
            var costSchedule = _directCostScheduleRepository.GetForRead(projectId, false);

            if (!costSchedule.ItemsById.TryGetValue(scheduleItemId, out var scheduleItem))
            {
                response.ReasonsWhySaveWasRejected = new List<string>()
                {
                    "Unable to find Schedule Item that belongs to the Cost Estimate data."
                };
                return response;
            }

            // The defines returned by the save, not the request's input, are what the fact below
            // carries.
            var updatedDefines = _costEstimatesUpdateDomainService.SaveQuestionDefines(projectId, scheduleItem.CostEstimateId, data.QuestionDefines.ToArray());

            // Raised only after the save returns; an unknown item leaves through the early return
            // above, so no fact is raised for it.
            DomainFacts.Raise(new DirectCostScheduleItemQuestionDefinesUpdated(projectId, scheduleItemId, updatedDefines));

            return response;
        }

        /// <summary>
        /// Same path as SaveQuestionDefines, with one extra fact for the direct cost schedule
        /// calculation after the save.
        /// </summary>
        public SaveManagedDefinesResponse SaveManagedDefines(Guid projectId, ManagedDefineListDto data, Guid scheduleItemId)
        {
            var response = new SaveManagedDefinesResponse();
            var costSchedule = _directCostScheduleRepository.GetForRead(projectId, false);

            if (!costSchedule.ItemsById.TryGetValue(scheduleItemId, out var scheduleItem))
            {
                response.ReasonsWhySaveWasRejected = new List<string>
                {
                    "Unable to find Schedule Item that belongs to the Cost Estimate data."
                };
                return response;
            }

            var updatedDefines = _costEstimatesUpdateDomainService.SaveManagedDefines(projectId, scheduleItem.CostEstimateId, data.ManagedDefines.ToArray());

            DomainFacts.Raise(new DirectCostScheduleItemManagedDefinesUpdated(projectId, scheduleItemId, updatedDefines));

            // Raised after the item-level fact, tagged with
            // ScheduledCalculationType.DirectCostSchedule so the change is tied to that
            // calculation type.
            DomainFacts.Raise(new ManagedDefinesUpdated(projectId, true, ScheduledCalculationType.DirectCostSchedule));

            return response;
        }

        /// <summary>
        /// Unknown ids are reported and the loop carries on with the next request; there is no
        /// catch, so an exception from SetDurationType ends the batch.
        /// </summary>
        public UpdateDirectCostScheduleItemDurationTypeResponse UpdateDurationTypes(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemDurationTypeRequestDto> requests)
        {
            var persistedDomainData = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateDirectCostScheduleItemDurationTypeResponse();

            foreach (var request in requests)
            {
                if (persistedDomainData.ItemsById.TryGetValue(request.Id, out var original))
                {
                    original.SetDurationType(projectId, request.DurationType);
                }
                else
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn't exist" });
                }
            }

            return response;
        }

        /// <summary>
        /// Same loop as UpdateDurationTypes, applied to durations: unknown ids are reported and
        /// skipped, and the rest of the batch still runs.
        /// </summary>
        public UpdateDirectCostScheduleItemDurationsResponse UpdateDurations(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemDurationRequestDto> requests)
        {
            var persistedDomainData = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateDirectCostScheduleItemDurationsResponse();

            foreach (var request in requests)
            {
                if (persistedDomainData.ItemsById.TryGetValue(request.Id, out var original))
                {
                    original.SetDuration(projectId, request.Duration);
                }
                else
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn't exist" });
                }
            }

            return response;
        }


        /// <summary>
        /// Hands the id to the undo manager and nothing else; the schedule is not loaded here.
        /// </summary>
        public void RevertDirectCostDataRelayOperation(Guid undoOperationId)
        {
            _undoableOperationManager.Undo(undoOperationId);
        }

        /// <summary>
        /// Sets item numbers in request order; an unknown id returns the response at once, skipping
        /// the remaining requests, while a rejected number is reported and the loop continues.
        /// </summary>
        public UpdateDirectCostScheduleItemNumberResponse UpdateItemNumbers(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemItemNumberRequestDto> requests)
        {
            var persistedDomainData = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            var response = new UpdateDirectCostScheduleItemNumberResponse();

            foreach (var request in requests) 
            {
                if (!persistedDomainData.ItemsById.TryGetValue(request.Id, out var original))
                {
                    response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn't exist" });
                    return response;
                }

                try
                {
                    original.SetItemNumber(projectId, request.ItemNumber);
                }
                catch (ValidationException validationException)
                {
                    response.FailedUpdatedItems.Add(original.Id, new[] { validationException.Message });
                    // Queued only when validation fails, with clientId and the item's number as
                    // read after the failed set, keyed by item id, so the message holds the number
                    // the item keeps instead of the rejected one.
                    UnitOfWork.QueueMessage(new DirectCostScheduleItemNumbersChangedMessage(projectId, clientId)
                    {
                        ItemNumbersByItemId = new Dictionary<Guid, string> { { original.Id, original.ItemNumber } }
                    });
                }
            }
            return response;
        }

        /// <summary>
        /// Follows the UpdateItemNumbers pattern: an unknown id ends the batch at once, and a
        /// rejected description is reported and the loop continues.
        /// </summary>
        public UpdateDirectCostScheduleDescriptionResponse UpdateDescriptions(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemDescriptionRequestDto> requests)
        {
         var persistedDomainData = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
         var response = new UpdateDirectCostScheduleDescriptionResponse();

         foreach (var request in requests)
         {
            if (!persistedDomainData.ItemsById.TryGetValue(request.Id, out var original))
            {
                response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn't exist" });
                return response;
            }

            try
            {
                original.SetDescription(projectId, request.Description);
            }
            catch (ValidationException validationException)
            {
                response.FailedUpdatedItems.Add(original.Id, new[] { validationException.Message });
                // Carries the description the item holds after the failed set, so the queued
                // message reports the kept value rather than the rejected text.
                UnitOfWork.QueueMessage(new CostScheduleItemDescriptionChangedMessage(projectId, clientId, original.Id, original.Description));
            }
         }
         
            return response;
        }

        /// <summary>
        /// Moves the requested items to a target line. For example, with A at the root, B a child
        /// of A and C a child of B, moving only B would leave C pointing at a parent outside the
        /// unmoved set, so the move is refused; moving B and C together passes.
        /// </summary>
        public DirectCostScheduleMoveResponse MoveItems(Guid projectId, DirectCostScheduleMoveRequest request)
        {
            var costSchedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            if (GetItemsThatWillBeOrphansBeforeMove(request.CostScheduleItemIds, costSchedule.ItemsById.Values.ToArray()).Any())
            {
                // On a refusal nothing is changed and no revert details are returned, only the
                // WillLeaveOrphanChildItems flag.
                return new DirectCostScheduleMoveResponse((Dictionary<Guid, RevertMoveItemDetailsDto>)null)
                {
                    WillLeaveOrphanChildItems = true
                };
            }

            // The target line and the parent for an insert at that line are both resolved from the
            // current items before the updater runs, so they reflect the layout before the move.
            var targetLineNumber = costSchedule.ItemsById.Values.ResolveValidTargetLineNumber(request.LineNumber);
            var newParent = costSchedule.ItemsById.Values.GetInsertLineParentId(targetLineNumber);
            // The updater changes the lines in costSchedule.ItemsById and returns revert details
            // keyed by item id; those keys are what the next line treats as moved.
            Dictionary<Guid, RevertMoveItemDetailsDto> revertMoveItemDetailsByItemId = _moveScheduleLinePropertyUpdater.UpdateLinesForMove(projectId, request.CostScheduleItemIds, targetLineNumber, costSchedule.ItemsById, newParent);
            // Moved items are picked by the updater's keys rather than by the requested ids, so
            // the facts describe exactly the items the updater touched.
            var movedItems = costSchedule.ItemsById.Values.Where(i => revertMoveItemDetailsByItemId.ContainsKey(i.Id)).ToList();

            // The update fact and then the parent id change fact are raised with the same list of
            // moved items.
            DomainFacts.Raise(new DirectCostScheduleItemsUpdated(projectId, movedItems));
            RaiseBulkParentIdChangeFact(projectId, movedItems);

            // The revert details from the updater are returned to the caller in the response.
            return new DirectCostScheduleMoveResponse(revertMoveItemDetailsByItemId);
        }

        /// <summary>
        /// Returns the unmoved items whose parent would also be unmoved if the move went ahead, yet
        /// is not found among them. Items whose ParentId is Guid.Empty are top-level and never
        /// counted. An empty result means the move keeps every remaining child attached to a parent
        /// that stays.
        /// </summary>
        private static List<IDirectCostScheduleItem> GetItemsThatWillBeOrphansBeforeMove(IEnumerable<Guid> idsToMove, IDirectCostScheduleItem[] scheduleItems)
        {
            var nonMovedItems = scheduleItems.Where(i => !idsToMove.Contains(i.Id)).ToArray();
        
            return nonMovedItems.Where(item => (item.ParentId != Guid.Empty) && (nonMovedItems.Any(nmi => nmi.Id == item.ParentId) == false))
                .ToList();
        }
    }
}
