/*
 * Exposes the direct cost schedule commands as service methods that each forward one request to a
 * domain service. Almost every method builds a lambda that reads the project id, client id or user
 * name from the shared current context and calls the creation, update, deletion or note-link
 * domain service. The method hands that lambda to the inherited ExecuteWork and returns whatever
 * ExecuteWork returns. Because the context is read inside the lambda, its values are taken when
 * ExecuteWork runs the delegate, not when the method is entered. RemoveScheduleItems is the one
 * method that does work before ExecuteWork: it reads project locks and queries each item's
 * children to filter the ids it deletes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Services.ItemNotes;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    /// <summary>
    /// The class depends on a request and a response type for each command plus several domain
    /// services, and this attribute silences the code analysis warning for that coupling.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class DirectCostScheduleCommandService : CommandServiceBase, IDirectCostScheduleCommandService
    {
        /// <summary>
        /// Supplies ProjectId, ClientId and Username for the calls below. It is read inside each
        /// delegate, so it must still describe the caller's project when ExecuteWork invokes the
        /// delegate.
        /// </summary>
        private readonly ICurrentContext _currentContext;
        private readonly IDirectCostScheduleItemCreationDomainService _directCostScheduleItemCreationDomainService;
        private readonly IDirectCostScheduleItemUpdateDomainService _directCostScheduleItemUpdateDomainService;
        private readonly IDirectCostScheduleDeletionDomainService _directCostScheduleDeletionDomainService;
        /// <summary>
        /// Used only by RemoveScheduleItems, and called there before ExecuteWork. The child lookups
        /// therefore happen outside whatever ExecuteWork does around the deletion.
        /// </summary>
        private readonly IDirectCostScheduleQueryService _directCostScheduleQueryService;
        /// <summary>
        /// Target of the three note operations. AddItemNoteToScheduleItems and LinkNoteToItems also
        /// pass the context's Username, while RemoveLinkToItemNotes passes only the project id and
        /// the two id lists.
        /// </summary>
        private readonly IDirectCostScheduleItemNoteLinkDomainService _directCostScheduleItemNoteLinkDomainService;

        /// <summary>
        /// Stores the domain services for the forwarding methods. The unit-of-work factory and the
        /// lock manager go only to the base class; this class reads the lock manager back through
        /// the inherited LockManager property in RemoveScheduleItems.
        /// </summary>
        public DirectCostScheduleCommandService(
            ICurrentContext currentContext,
            IDirectCostScheduleItemCreationDomainService directCostScheduleItemCreationDomainService,
            IDirectCostScheduleItemUpdateDomainService directCostScheduleItemUpdateDomainService,
            IDirectCostScheduleDeletionDomainService directCostScheduleDeletionDomainService,
            IDirectCostScheduleQueryService directCostScheduleQueryService,
            Func<IUnitOfWork> unitOfWorkFactory,
            ILockManager lockManager,
            IDirectCostScheduleItemNoteLinkDomainService directCostScheduleItemNoteLinkDomainService)
            : base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
            _directCostScheduleItemCreationDomainService = directCostScheduleItemCreationDomainService;
            _directCostScheduleItemUpdateDomainService = directCostScheduleItemUpdateDomainService;
            _directCostScheduleDeletionDomainService = directCostScheduleDeletionDomainService;
            _directCostScheduleQueryService = directCostScheduleQueryService;
            _directCostScheduleItemNoteLinkDomainService = directCostScheduleItemNoteLinkDomainService;
        }

        /// <summary>
        /// Adds NumberToAdd items under the scope given by ScopeReferenceId. Unlike the insert
        /// below, it passes no client id and no line position.
        /// </summary>
        public AddDirectScheduleItemsResponse AddScheduleItems(AddDirectScheduleItemsRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemCreationDomainService
                .AddDirectCostScheduleItems(_currentContext.ProjectId, request.ScopeReferenceId, request.NumberToAdd, request.CostEstimateCalculationMode));
        }

        /// <summary>
        /// Inserts NumberToAdd blank items at InsertAtLineNumber. The count and the line number go
        /// to the domain service unchanged, so any range check on them happens there.
        /// </summary>
        public InsertBlankDirectScheduleItemsResponse InsertBlankScheduleItems(InsertBlankDirectScheduleItemsRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemCreationDomainService
                .InsertDirectCostScheduleItems(_currentContext.ProjectId, _currentContext.ClientId, request.NumberToAdd, request.InsertAtLineNumber,
                    request.CostEstimateCalculationMode));
        }

        /// <summary>
        /// Deletes the requested items except those that have a child locked under a scope other
        /// than the request's own. Skipped ids are dropped from the delete without raising an error
        /// here.
        /// </summary>
        public RemoveDirectScheduleItemsResponse RemoveScheduleItems(RemoveDirectScheduleItemsRequest request)
        {
            // Collects the record ids of every project lock whose scope differs from
            // request.LockScope, so locks taken under the caller's own scope do not block the
            // delete. For example, with a lock on X in scope S1, a lock on Y in scope S2 and a
            // request scoped S1, lockIds is [Y].
            var lockIds = LockManager
                .GetLocksForProject(_currentContext.ProjectId)
                .Where(l => l.LockScope != request.LockScope)
                .Select(l => l.RecordId)
                .ToArray();

            // Holds the ids that pass the lock check, in request order. If every id is filtered
            // out, RemoveItems still runs with an empty array.
            var itemsToBeRemoved = new List<Guid>();
            foreach (var itemId in request.Ids)
            {
                // Runs one child query per requested id, so the number of lookups grows with
                // request.Ids. These queries run before ExecuteWork rather than inside it.
                var children = _directCostScheduleQueryService.GetDirectCostScheduleChildren(
                    new Calretec.ExpertEstimation.Dtos.CostSchedules.Query.GetDirectCostScheduleChildrenRequest
                    {
                        TargetItemId = itemId
                    }).DirectCostScheduleAggregate.Items;

                // Continuing the example, an item whose children are [C, Y] is skipped because Y
                // is in lockIds, while an item whose children are [D] is added. The lock check
                // looks only at the ids in the returned children list.
                if (children.Where(i => lockIds.Contains(i.Id)).None())
                {
                    itemsToBeRemoved.Add(itemId);
                }
            }

            // ToArray runs when the delegate executes, so the ids handed to RemoveItems are
            // exactly those gathered in the loop above.
            return ExecuteWork(() => _directCostScheduleDeletionDomainService
                .RemoveItems(_currentContext.ProjectId, itemsToBeRemoved.ToArray()));
        }

        /// <summary>
        /// The request object goes to the domain service whole, together with a fixed false fourth
        /// argument. SpecialPaste below instead unpacks its per-item requests and its calculation
        /// mode.
        /// </summary>
        public DirectCostScheduleItemPasteResponse Paste(DirectCostSchedulePasteRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemCreationDomainService.PasteDirectCostScheduleItems(_currentContext.ProjectId, _currentContext.ClientId, request, false));
        }

        /// <summary>
        /// Forwards the per-item special paste requests and the calculation mode with the project
        /// and client ids. The per-item list is not checked here.
        /// </summary>
        public DirectCostScheduleSpecialPasteResponse SpecialPaste(DirectCostScheduleSpecialPasteRequest request)
        {
            return ExecuteWork(() =>
                _directCostScheduleItemCreationDomainService.SpecialPasteDirectCostScheduleItems(_currentContext.ProjectId, _currentContext.ClientId,
                    request.ItemSpecialPasteRequests, request.CostEstimateCalculationMode));
        }

        /// <summary>
        /// Like most update methods in this class, it passes the project and client ids from the
        /// context plus the request's list of per-item changes. All checks on those changes are
        /// left to the update domain service.
        /// </summary>
        public UpdateDirectCostScheduleItemUserColumnValuesResponse UpdateUserColumnValues(UpdateDirectCostScheduleUserColumnValuesRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateUserColumnValues(_currentContext.ProjectId, _currentContext.ClientId,
                request.Requests));
        }

        public UpdateDirectCostScheduleItemDurationTypeResponse UpdateDurationTypes(UpdateDirectCostScheduleDurationTypeRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateDurationTypes(_currentContext.ProjectId, _currentContext.ClientId,
                request.Requests));
        }

        public UpdateDirectCostScheduleItemDurationsResponse UpdateDurations(UpdateDirectCostScheduleDurationRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateDurations(_currentContext.ProjectId, _currentContext.ClientId, request.Requests));
        }

        /// <summary>
        /// Passes only the item ids and the context's Username, with no note id. LinkNoteToItems
        /// below also sends request.NoteId.
        /// </summary>
        public AddDirectCostScheduleItemNoteToScheduleItemsResponse AddItemNoteToScheduleItems(AddItemNoteToDirectCostScheduleItemRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemNoteLinkDomainService.AddItemNoteToScheduleItems(
                _currentContext.ProjectId, _currentContext.Username,
                request.ScheduleItemIds));
        }

        public LinkDirectCostScheduleItemNoteToItemsResponse LinkNoteToItems(LinkNoteToDirectCostScheduleItemsRequest request)
        {
            return ExecuteWork(() =>
                _directCostScheduleItemNoteLinkDomainService.LinkNoteToItems(_currentContext.ProjectId, _currentContext.Username, request.NoteId,
                    request.ScheduleItemIds));
        }

        /// <summary>
        /// Move and RevertMove pass the whole request and only the project id; neither sends the
        /// client id.
        /// </summary>
        public DirectCostScheduleMoveResponse Move(DirectCostScheduleMoveRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.MoveItems(_currentContext.ProjectId, request));
        }

        public DirectCostScheduleRevertMoveResponse RevertMove(DirectCostScheduleRevertMoveRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.RevertMoveItems(_currentContext.ProjectId, request));
        }

        /// <summary>
        /// Takes two id lists, one for items and one for notes, and no username. How the lists are
        /// matched is decided in the note-link domain service.
        /// </summary>
        public RemoveDirectCostScheduleItemLinkToItemNotesResponse RemoveLinkToItemNotes(RemoveLinkToDirectCostScheduleItemNotesRequest request)
        {
            return ExecuteWork(() =>
                _directCostScheduleItemNoteLinkDomainService.RemoveLinkToItemNotes(_currentContext.ProjectId, request.ScheduleItemIds, request.ItemNoteIds));
        }

        public UpdateDirectCostScheduleItemAnticipatedValueResponse UpdateAnticipatedValue(UpdateDirectCostScheduleItemAnticipatedValueRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateAnticipatedValues(_currentContext.ProjectId,
                _currentContext.ClientId, request.Requests));
        }

        /// <summary>
        /// Unlike the other commands, the domain request is built by CreateRequest from the
        /// incoming request and the whole current context, instead of passing ids from the context
        /// one by one.
        /// </summary>
        public ReplaceDirectCostTextResponse ReplaceText(ReplaceDirectCostScheduleTextRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.ReplaceText(request.CreateRequest<ReplaceDirectCostScheduleTextRequest>(_currentContext)));
        }

        public UpdateDirectCostScheduleItemNumberResponse UpdateItemNumbers(UpdateDirectCostScheduleItemNumberRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateItemNumbers(_currentContext.ProjectId,
                _currentContext.ClientId, request.UpdateItemNumberRequests));
        }

        public UpdateDirectCostScheduleDescriptionResponse UpdateDescriptions(UpdateDirectCostScheduleDescriptionRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateDescriptions(_currentContext.ProjectId,
                _currentContext.ClientId, request.UpdateDescriptionRequests));
        }

        public UpdateDirectCostScheduleEstimatedQuantitiesResponse UpdateEstimatedQuantities(UpdateDirectCostScheduleEstimatedQuantityRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateEstimateQuantities(_currentContext.ProjectId,
                _currentContext.ClientId, request.UpdateEstimatedQuantityRequests));
        }

        public UpdateDirectCostScheduleItemFormulaProrataResponse UpdateFormulas(UpdateDirectCostScheduleFormulaRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateFormulas(_currentContext.ProjectId,
                _currentContext.ClientId, request.UpdateFormulaRequests));
        }

        /// <summary>
        /// Sends the project id, the client id and the request's list. RestoreProvisionalSum
        /// further down uses the same argument shape.
        /// </summary>
        public DirectCostScheduleUpdateProvisionalSumsResponse UpdateProvisionalSums(UpdateDirectCostScheduleProvisionalSumRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateProvisionalSums(_currentContext.ProjectId,
                _currentContext.ClientId, request.Requests));
        }

        public UpdateDirectCostScheduleResourcesResponse UpdateResources(UpdateDirectCostScheduleResourcesRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateResources(_currentContext.ProjectId, _currentContext.ClientId, request.UpdateResourceRequests));
        }

        public UpdateDirectCostScheduleUnitsResponse UpdateUnits(UpdateDirectCostScheduleUnitsRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateUnits(_currentContext.ProjectId, _currentContext.ClientId, request.UpdateUnitsRequests));
        }

        public UpdateDirectCostScheduleExcludeFromProjectResponse UpdateExcludedFromProject(UpdateDirectCostScheduleExcludeFromProjectRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateExcludedFromProject(_currentContext.ProjectId, _currentContext.ClientId, request.UpdateExcludeFromProjectRequests));
        }

        public UpdateDirectCostScheduleItemTypesResponse UpdateItemTypes(UpdateDirectCostScheduleItemTypesRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateItemTypes(_currentContext.ProjectId, _currentContext.ClientId, request.UpdateItemTypesRequests));
        }

        /// <summary>
        /// Passes the whole request and no client id. UpdateItemTypes above sends the client id and
        /// only the request's list.
        /// </summary>
        public RevertDirectCostScheduleRestoreItemTypesResponse RestoreItemTypes(RestoreDirectCostScheduleItemTypesRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.RestoreItemTypes(_currentContext.ProjectId, request));
        }

        public UpdateDirectCostScheduleItemStatesResponse UpdateItemStates(UpdateDirectCostScheduleItemStatesRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateItemStates(_currentContext.ProjectId, _currentContext.ClientId, request.UpdateItemStatesRequests));
        }

        public DirectCostScheduleUpdateNominationsResponse UpdateNominations(UpdateDirectCostScheduleNominationsRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateNominations(_currentContext.ProjectId, _currentContext.ClientId, request.Requests));
        }

        public UpdateDirectCostScheduleItemMatrixItemIdentifiersResponse UpdateMatrixItemIdentifiers(UpdateDirectCostScheduleMatrixItemIdentifiersRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateMatrixItemIdentifiers(_currentContext.ProjectId,
                _currentContext.ClientId, request.Requests));
        }

        public UpdateDirectCostScheduleItemRepresentsResponse UpdateRepresents(UpdateDirectCostScheduleItemRepresentsRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateRepresents(_currentContext.ProjectId, _currentContext.ClientId, request.Requests));
        }

        public UpdateDirectCostScheduleItemHighlightResponse UpdateHighlight(UpdateDirectCostScheduleHighlightRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateHighlight(_currentContext.ProjectId, _currentContext.ClientId, request.Requests));
        }

        public UpdateDirectCostScheduleItemUnderlineResponse UpdateUnderline(UpdateDirectCostScheduleUnderlineRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateUnderline(_currentContext.ProjectId, _currentContext.ClientId, request.Requests));
        }

        public UpdateDirectCostScheduleItemItalicsResponse UpdateItalics(UpdateDirectCostScheduleItalicsRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateItalics(_currentContext.ProjectId, _currentContext.ClientId, request.Requests));
        }

        public UpdateDirectCostScheduleItemBoldResponse UpdateBold(UpdateDirectCostScheduleBoldRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateBold(_currentContext.ProjectId, _currentContext.ClientId, request.Requests));
        }

        public UpdateDirectCostScheduleItemPageBreaksResponse UpdatePageBreaks(UpdateDirectCostSchedulePageBreaksRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdatePageBreaks(_currentContext.ProjectId, _currentContext.ClientId, request.Requests));
        }

        public UpdateDirectCostScheduleItemIsHiddenResponse UpdateIsHidden(UpdateDirectCostScheduleIsHiddenRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateIsHidden(_currentContext.ProjectId, _currentContext.ClientId, request.Requests));
        }

        /// <summary>
        /// This weighting method and the three allocation methods below each forward their own
        /// named list from the request, together with the project and client ids.
        /// </summary>
        public UpdateDirectCostScheduleItemWeightingsResponse UpdateItemWeightings(UpdateSpecificDirectCostScheduleItemItemWeightingRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateItemWeightings(_currentContext.ProjectId, _currentContext.ClientId,
                request.ItemWeightingRequests));
        }

        public UpdateDirectCostScheduleItemTotalPercentageAllocatedResponse UpdateTotalPercentageAllocated(
            UpdateSpecificDirectCostScheduleItemTotalPercentageAllocatedRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateTotalPercentageAllocated(_currentContext.ProjectId, _currentContext.ClientId,
                request.TotalPercentageAllocatedRequests));
        }

        public UpdateDirectCostScheduleItemDirectPercentageAllocatedResponse UpdateDirectPercentageAllocated(UpdateSpecificDirectCostScheduleItemPercentageAllocatedRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateDirectPercentageAllocated(_currentContext.ProjectId, _currentContext.ClientId,
                request.DirectPercentageAllocatedRequests));
        }

        public UpdateDirectCostScheduleItemDirectAllocatedToResponse UpdateDirectAllocatedTo(UpdateSpecificDirectCostScheduleItemAllocatedToRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateDirectAllocatedTo(_currentContext.ProjectId, _currentContext.ClientId,
                request.DirectAllocatedToRequests));
        }

        /// <summary>
        /// Sends only the project id and the quantity list. The client id that the neighbouring
        /// update methods pass is not supplied here.
        /// </summary>
        public UpdateDirectCostScheduleItemQuantityProrataResponse UpdateQuantity(UpdateDirectCostScheduleQuantityRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.UpdateQuantity(_currentContext.ProjectId, request.UpdateQuantityRequests));
        }

        /// <summary>
        /// Passes the item ids together with the request's UndoableOperationId, so the domain
        /// service receives the operation id for this indent.
        /// </summary>
        public UpdateDirectCostScheduleIndentResponse IndentScheduleItems(UpdateDirectCostScheduleIndentRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.IndentScheduleItems(_currentContext.ProjectId, request.IndentItemIds,
                request.UndoableOperationId));
        }

        /// <summary>
        /// Carries OriginalIsHiddenValues from the request instead of an operation id. These values
        /// are forwarded to the domain service unchanged.
        /// </summary>
        public UpdateDirectCostScheduleOutdentResponse OutdentScheduleItems(UpdateDirectCostScheduleOutdentRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.OutdentScheduleItems(_currentContext.ProjectId, request.OutdentItemIds,
                request.OriginalIsHiddenValues));
        }

        /// <summary>
        /// ReInsert goes to the creation service, not the update service. It forwards both the item
        /// reinsert requests and the formula models, with the UndoableOperationId.
        /// </summary>
        public ReInsertDirectCostScheduleItemsResponse ReInsert(ReinsertDirectCostScheduleItemsRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemCreationDomainService
                .ReInsert(_currentContext.ProjectId, request.ReinsertRequests, request.FormulaReinsertModels, request.UndoableOperationId));
        }

        /// <summary>
        /// The parameter is named dto but is used like the other requests: its restore list and
        /// UndoableOperationId are forwarded with the project id only.
        /// </summary>
        public DirectCostScheduleRestoreQuantityResponse RestoreQuantity(DirectCostScheduleItemQuantityRestoreRequest dto)
        {
            return ExecuteWork(() =>
                _directCostScheduleItemUpdateDomainService.RestoreQuantity(_currentContext.ProjectId, dto.RestoreQuantityRequests, dto.UndoableOperationId));
        }

        /// <summary>
        /// Unlike RestoreQuantity, this also passes the client id from the context, alongside the
        /// restore list and the UndoableOperationId.
        /// </summary>
        public DirectCostScheduleRestoreFormulaResponse RestoreFormula(DirectCostScheduleItemFormulaRestoreRequest request)
        {
            return ExecuteWork(() =>
                _directCostScheduleItemUpdateDomainService.RestoreFormula(_currentContext.ProjectId, _currentContext.ClientId,
                    request.RestoreFormulaRequests, request.UndoableOperationId));
        }

        /// <summary>
        /// Restores provisional sums by sending the project id, the client id and the request's
        /// list, the same argument shape as UpdateProvisionalSums.
        /// </summary>
        public RevertDirectCostScheduleProvisionalSumResponse RestoreProvisionalSum(RevertDirectCostScheduleProvisionalSumRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.RestoreProvisionalSum(_currentContext.ProjectId,
                _currentContext.ClientId, request.Requests));
        }
        /// <summary>
        /// This method and the three cost estimate line methods below it each pass the project id
        /// and the whole request to the update domain service, with no client id.
        /// </summary>
        public DirectCostScheduleCostEstimatePasteResponse PasteCostEstimateLines(DirectCostScheduleCostEstimatePasteRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.PasteCostEstimateLines(_currentContext.ProjectId, request));
        }
        /// <summary>
        /// Clears the lines named in the request; the response comes from whatever ExecuteWork
        /// returns for the domain call.
        /// </summary>
        public DirectCostScheduleClearCostEstimateResponse ClearCostEstimateLines(DirectCostScheduleClearCostEstimateRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.ClearCostEstimateLines(_currentContext.ProjectId, request));
        }

        /// <summary>
        /// Paired with PasteCostEstimateLines. It has its own request type and is forwarded in the
        /// same way.
        /// </summary>
        public DirectCostScheduleItemRevertCostEstimateLinesPasteResponse RevertCostEstimateLinesPaste(RevertDirectCostScheduleCostEstimateLinesPasteRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.RevertCostEstimateLinesPaste(_currentContext.ProjectId, request));
        }

        /// <summary>
        /// Paired with ClearCostEstimateLines. It is sent through the same update domain service
        /// with the project id only.
        /// </summary>
        public DirectCostScheduleItemRevertClearCostEstimateLinesResponse RevertClearCostEstimateLines(RevertDirectCostScheduleClearCostEstimateLinesRequest request)
        {
            return ExecuteWork(() => _directCostScheduleItemUpdateDomainService.RevertClearCostEstimateLines(_currentContext.ProjectId, request));
        }
    }
}
