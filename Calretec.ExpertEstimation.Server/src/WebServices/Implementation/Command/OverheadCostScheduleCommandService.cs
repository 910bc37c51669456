/*
 * Exposes overhead cost schedule edit commands as a service. Each public method takes a request
 * DTO and adds the project id from the injected current context, often with the client id or
 * username as well. It then hands one call to one of four domain services, inside a lambda passed
 * to the inherited ExecuteWork. The base class gets the unit-of-work factory and lock manager from
 * the constructor. RemoveScheduleItems is the one method that does work before ExecuteWork: it
 * reads project locks and child items to drop locked lines first. The injected fields are set once
 * in the constructor, and every command shares them; no per-call state is kept on the instance.
 */
#define CODE_ANALYSIS

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Entities;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Query;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Services.ItemNotes;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    /// <summary>
    /// SuppressMessageAttribute is conditional on the CODE_ANALYSIS symbol, so the #define at the
    /// top is what keeps this suppression in the compiled output. It silences the class-coupling
    /// rule, which the many request, response and service types used here would otherwise trigger.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class OverheadCostScheduleCommandService : CommandServiceBase, IOverheadCostScheduleCommandService
    {
        /// <summary>
        /// Source of ProjectId, ClientId and Username for every command. These are read inside the
        /// lambdas, so they are fetched when ExecuteWork runs the lambda, not when the public
        /// method is entered. RemoveScheduleItems is the exception: it also reads ProjectId up
        /// front for the lock query.
        /// </summary>
        private readonly ICurrentContext _currentContext;
        /// <summary>
        /// Creation service behind AddScheduleItems, InsertBlankScheduleItems, Paste, SpecialPaste
        /// and ReInsert.
        /// </summary>
        private readonly IOverheadCostScheduleItemCreationDomainService _overheadCostScheduleItemCreationDomainService;
        /// <summary>
        /// Update service used by most commands, including moves, field and format updates,
        /// restores, cost estimate line pastes and clears, and text replacement.
        /// </summary>
        private readonly IOverheadCostScheduleItemUpdateDomainService _overheadCostScheduleItemUpdateDomainService;
        /// <summary>
        /// Used only by RemoveScheduleItems, and only with the list of ids that survived the lock
        /// check.
        /// </summary>
        private readonly IOverheadCostScheduleDeletionDomainService _overheadCostScheduleDeletionDomainService;
        /// <summary>
        /// Used only by RemoveScheduleItems to load each requested line's children for the lock
        /// check. That read happens before, and outside, ExecuteWork.
        /// </summary>
        private readonly IOverheadCostScheduleQueryService _overheadCostScheduleQueryService;
        /// <summary>
        /// Note link service behind AddItemNoteToScheduleItems, LinkNoteToItems and
        /// RemoveLinkToItemNotes.
        /// </summary>
        private readonly IOverheadCostScheduleItemNoteLinkDomainService _overheadCostScheduleItemNoteLinkDomainService;

        /// <summary>
        /// Stores the arguments as given, with no null checks, so a null dependency only fails when
        /// a command that uses it runs. The unit-of-work factory and lock manager go to the base
        /// class. The LockManager read in RemoveScheduleItems is not declared in this class.
        /// </summary>
        public OverheadCostScheduleCommandService(ICurrentContext currentContext,
            IOverheadCostScheduleItemCreationDomainService overheadCostScheduleItemCreationDomainService, 
            IOverheadCostScheduleItemUpdateDomainService overheadCostScheduleItemUpdateDomainService,
            IOverheadCostScheduleDeletionDomainService overheadCostScheduleDeletionDomainService,
            IOverheadCostScheduleQueryService overheadCostScheduleQueryService,
            IOverheadCostScheduleItemNoteLinkDomainService overheadCostScheduleItemNoteLinkDomainService,
            Func<IUnitOfWork> unitOfWorkFactory, ILockManager lockManager) : base(unitOfWorkFactory, lockManager)
        {
            // Keeping the context rather than copying its values lets each call see whatever
            // project, client and user the context reports at that moment.
            _currentContext = currentContext;
            _overheadCostScheduleItemCreationDomainService = overheadCostScheduleItemCreationDomainService;
            _overheadCostScheduleItemUpdateDomainService = overheadCostScheduleItemUpdateDomainService;
            _overheadCostScheduleDeletionDomainService = overheadCostScheduleDeletionDomainService;
            _overheadCostScheduleQueryService = overheadCostScheduleQueryService;
            _overheadCostScheduleItemNoteLinkDomainService = overheadCostScheduleItemNoteLinkDomainService;
        }

        /// <summary>
        /// Adds NumberToAdd items under ScopeReferenceId, using the request's calculation mode.
        /// Unlike InsertBlankScheduleItems, this passes no client id.
        /// </summary>
        public AddOverheadScheduleItemsResponse AddScheduleItems(AddOverheadScheduleItemsRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemCreationDomainService.AddOverheadCostScheduleItems(
                    _currentContext.ProjectId, request.ScopeReferenceId, request.NumberToAdd, request.CostEstimateCalculationMode
                ));
        }

        /// <summary>
        /// The whole batch in request.Requests goes to the update service in one call, so the batch
        /// is applied within a single ExecuteWork.
        /// </summary>
        public UpdateOverheadCostScheduleItemUserColumnValuesResponse UpdateUserColumnValues(UpdateOverheadCostScheduleUserColumnValuesRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateUserColumnValues(_currentContext.ProjectId, _currentContext.ClientId, request.Requests));
        }

        /// <summary>
        /// Inserts NumberToAdd blank items at InsertAtLineNumber. The project and client both come
        /// from the context, not from the request.
        /// </summary>
        public InsertBlankOverheadScheduleItemsResponse InsertBlankScheduleItems(InsertBlankOverheadScheduleItemsRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemCreationDomainService.InsertOverheadCostScheduleItems(
                    _currentContext.ProjectId, _currentContext.ClientId, request.NumberToAdd, request.InsertAtLineNumber, request.CostEstimateCalculationMode
                ));
        }

        /// <summary>
        /// Filters out requested lines that have a locked child, then deletes the rest in one
        /// ExecuteWork. Locks whose scope equals request.LockScope are ignored, so the caller's own
        /// kind of lock does not block removal. Example: other-scope locks cover record A, and Ids
        /// is [L1, L2]. If L1's children are {A, B} and L2's are {C}, only [L2] reaches
        /// RemoveItems. Skipped ids are dropped silently, and the response does not name them. An
        /// empty Ids still calls RemoveItems with an empty array. A duplicate id that passes the
        /// check is added twice.
        /// </summary>
        public RemoveOverheadScheduleItemsResponse RemoveScheduleItems(RemoveOverheadScheduleItemsRequest request)
        {
            // Ignore any locks of the requested type.
            var lockIds = LockManager.GetLocksForProject(_currentContext.ProjectId)
                .Where(l => l.LockScope != request.LockScope)
                .Select(l => l.RecordId).ToArray();
            
            // Ensure none of the items are locked
            var itemsToBeRemoved = new List<Guid>();
            // Each requested id costs one query call. lockIds is an array, so each child id lookup
            // against it is a linear scan.
            foreach (var lineId in request.Ids)
            {
                // The line id goes into TargetProjectId, and the result is read through
                // OverheadCostSchedule.Items with no null guard. A missing schedule or item list
                // would throw here, before any deletion starts.
                var overallItems = _overheadCostScheduleQueryService.GetOverheadCostScheduleChildren(new GetOverheadCostScheduleChildrenRequest
                {
                    TargetProjectId = lineId
                }).OverheadCostSchedule.Items;

                // Selects the child items whose ids appear in lockIds. The line is queued only
                // when None() holds for that selection, meaning no blocking lock touches any of
                // its children.
                if (overallItems.Where(i => lockIds.Contains(i.Id)).None())
                {
                    // A line is queued only after all of its children have passed the check. A
                    // line with any locked child is left untouched, so its children are never
                    // partly deleted.
                    itemsToBeRemoved.Add(lineId);    
                }
            }


            // The ToArray call inside the lambda builds the array when ExecuteWork runs. Locks
            // taken between the check above and this point are not re-checked.
            return ExecuteWork(() =>
                _overheadCostScheduleDeletionDomainService.RemoveItems(_currentContext.ProjectId,
                    itemsToBeRemoved.ToArray()
                    ));
        }

        /// <summary>
        /// Passes the whole paste request through, with the fourth argument fixed to false for this
        /// entry point.
        /// </summary>
        public OverheadCostScheduleItemPasteResponse Paste(OverheadCostSchedulePasteRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemCreationDomainService.PasteOverheadCostScheduleItems(
                    _currentContext.ProjectId, _currentContext.ClientId, request, false));
        }

        /// <summary>
        /// Sends the whole move request with the project id and no client id. RevertMove below
        /// takes the matching revert request through the same update service.
        /// </summary>
        public OverheadCostScheduleMoveResponse Move(OverheadCostScheduleMoveRequest request)
        {
            return ExecuteWork(() => 
                _overheadCostScheduleItemUpdateDomainService.MoveItems(_currentContext.ProjectId, request));
        }

        /// <summary>
        /// Pairs with Move, and like Move sends only the project id and the request.
        /// </summary>
        public OverheadCostScheduleRevertMoveResponse RevertMove(OverheadCostScheduleRevertMoveRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.RevertMoveItems(_currentContext.ProjectId, request));
        }

        /// <summary>
        /// Unlike Paste, this unpacks the request: only ItemSpecialPasteRequests and
        /// CostEstimateCalculationMode reach the creation service.
        /// </summary>
        public OverheadCostScheduleSpecialPasteResponse SpecialPaste(OverheadCostScheduleSpecialPasteRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemCreationDomainService.SpecialPasteOverheadCostScheduleItems(
                    _currentContext.ProjectId, _currentContext.ClientId, request.ItemSpecialPasteRequests, request.CostEstimateCalculationMode));
        }

        /// <summary>
        /// This method and the field updates that follow share one pattern. Project and client come
        /// from the context, and the request's batch list is passed whole, so each batch is applied
        /// within a single ExecuteWork.
        /// </summary>
        public UpdateOverheadCostScheduleItemNumberResponse UpdateItemNumbers(UpdateOverheadCostScheduleItemNumberRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateItemNumbers(_currentContext.ProjectId, _currentContext.ClientId, request.UpdateItemNumberRequests));
        }

        public UpdateOverheadCostScheduleDescriptionResponse UpdateDescriptions(UpdateOverheadCostScheduleDescriptionRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateDescriptions(_currentContext.ProjectId, _currentContext.ClientId, request.UpdateDescriptionRequests)
            );
        }

        /// <summary>
        /// The public method is UpdateEstimatedQuantities, but the update-service method it calls
        /// is UpdateEstimateQuantities.
        /// </summary>
        public UpdateOverheadCostScheduleEstimatedQuantitiesResponse UpdateEstimatedQuantities(UpdateOverheadCostScheduleEstimatedQuantityRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateEstimateQuantities(_currentContext.ProjectId, _currentContext.ClientId, request.UpdateEstimatedQuantityRequests)
            );
        }

        public UpdateOverheadCostScheduleExcludeFromProjectResponse UpdateExcludedFromProject(UpdateOverheadCostScheduleExcludeFromProjectRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateExcludedFromProject(_currentContext.ProjectId, _currentContext.ClientId, request.UpdateExcludeFromProjectRequests)
            );
        }

        public UpdateOverheadCostScheduleResourcesResponse UpdateResources(UpdateOverheadCostScheduleResourcesRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateResources(_currentContext.ProjectId, _currentContext.ClientId, request.UpdateResourceRequests)
            );
        }

        public UpdateOverheadCostScheduleUnitsResponse UpdateUnits(UpdateOverheadCostScheduleUnitsRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateUnits(_currentContext.ProjectId, _currentContext.ClientId, request.UpdateUnitsRequests)
            );
        }

        public UpdateOverheadCostScheduleItemStatesResponse UpdateItemStates(UpdateOverheadCostScheduleItemStatesRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateItemStates(_currentContext.ProjectId, _currentContext.ClientId, request.UpdateItemStatesRequests)
            );
        }

        public UpdateOverheadCostScheduleItemTypesResponse UpdateItemTypes(UpdateOverheadCostScheduleItemTypesRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateItemTypes(_currentContext.ProjectId, _currentContext.ClientId, request.UpdateItemTypesRequests)
            );
        }

        public UpdateOverheadCostScheduleItemFormulaProrataResponse UpdateFormulas(UpdateOverheadCostScheduleFormulaRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateFormulas(_currentContext.ProjectId, _currentContext.ClientId, request.UpdateFormulaRequests)
            );
        }

        /// <summary>
        /// Unlike the neighbouring updates, this sends no client id; only the project id and
        /// UpdateQuantityRequests are passed.
        /// </summary>
        public UpdateOverheadCostScheduleItemQuantityProrataResponse UpdateQuantity(UpdateOverheadCostScheduleQuantityRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateQuantity(_currentContext.ProjectId, request.UpdateQuantityRequests)
            );
        }

        public UpdateOverheadCostScheduleItemRepresentsResponse UpdateRepresents(UpdateOverheadCostScheduleItemRepresentsRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateRepresents(_currentContext.ProjectId, _currentContext.ClientId, request.Requests)
            );
        }

        public UpdateOverheadCostScheduleItemAnticipatedValueResponse UpdateAnticipatedValue(UpdateOverheadCostScheduleItemAnticipatedValueRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateAnticipatedValues(_currentContext.ProjectId, _currentContext.ClientId, request.Requests)
            );
        }

        /// <summary>
        /// Indent forwards request.UndoableOperationId along with the item ids. Outdent below
        /// forwards only the ids.
        /// </summary>
        public UpdateOverheadCostScheduleIndentResponse IndentScheduleItems(UpdateOverheadCostScheduleIndentRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.IndentScheduleItems(_currentContext.ProjectId, request.IndentItemIds, request.UndoableOperationId));
        }

        /// <summary>
        /// Takes only the project id and OutdentItemIds. No client id and no undoable operation id
        /// are passed.
        /// </summary>
        public UpdateOverheadCostScheduleOutdentResponse OutdentScheduleItems(UpdateOverheadCostScheduleOutdentRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.OutdentScheduleItems(_currentContext.ProjectId, request.OutdentItemIds));
        }

        /// <summary>
        /// Weightings and the three allocation updates that follow use the same context-plus-batch
        /// pattern as the other field updates.
        /// </summary>
        public UpdateOverheadCostScheduleItemWeightingsResponse UpdateItemWeightings(UpdateSpecificOverheadCostScheduleItemItemWeightingRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateItemWeightings(_currentContext.ProjectId, _currentContext.ClientId, request.ItemWeightingRequests)
            );
        }

        public UpdateOverheadCostScheduleItemTotalPercentageAllocatedResponse UpdateTotalPercentageAllocated(UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateTotalPercentageAllocated(_currentContext.ProjectId, _currentContext.ClientId, request.TotalPercentageAllocatedRequests)
            );
        }

        public UpdateOverheadCostScheduleItemDirectPercentageAllocatedResponse UpdateDirectPercentageAllocated(UpdateSpecificOverheadCostScheduleItemPercentageAllocatedRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateDirectPercentageAllocated(_currentContext.ProjectId, _currentContext.ClientId, request.DirectPercentageAllocatedRequests)
            );
        }

        public UpdateOverheadCostScheduleItemDirectAllocatedToResponse UpdateDirectAllocatedTo(UpdateSpecificOverheadCostScheduleItemAllocatedToRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateDirectAllocatedTo(_currentContext.ProjectId, _currentContext.ClientId, request.DirectAllocatedToRequests)
            );
        }

        /// <summary>
        /// Sends the reinsert requests together with the formula reinsert models and
        /// UndoableOperationId in one call. Both sets are therefore handled within the same
        /// ExecuteWork.
        /// </summary>
        public ReInsertOverheadCostScheduleItemsResponse ReInsert(ReinsertOverheadCostScheduleItemsRequest request)
        {
            return ExecuteWork(() => _overheadCostScheduleItemCreationDomainService.ReInsert(
                _currentContext.ProjectId, 
                request.ReinsertRequests, 
                request.FormulaReinsertModels, 
                request.UndoableOperationId));
        }

        /// <summary>
        /// Restores quantities for the given requests under UndoableOperationId. Unlike
        /// RestoreFormula below, no client id is passed.
        /// </summary>
        public OverheadCostScheduleRestoreQuantityResponse RestoreQuantity(OverheadCostScheduleItemQuantityRestoreRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.RestoreQuantity(_currentContext.ProjectId, request.RestoreQuantityRequests, request.UndoableOperationId)
            );
        }

        /// <summary>
        /// Same shape as RestoreQuantity, but this one also passes the client id.
        /// </summary>
        public OverheadCostScheduleRestoreFormulaResponse RestoreFormula(OverheadCostScheduleItemFormulaRestoreRequest request)
        {
            return ExecuteWork(() =>
                    _overheadCostScheduleItemUpdateDomainService.RestoreFormula(_currentContext.ProjectId, _currentContext.ClientId, request.RestoreFormulaRequests, request.UndoableOperationId)
            );
        }

        /// <summary>
        /// This method and the three that follow send the whole request object plus only the
        /// project id. The paste/clear pair each has a matching revert method below.
        /// </summary>
        public OverheadCostScheduleCostEstimatePasteResponse PasteCostEstimateLines(OverheadCostScheduleCostEstimatePasteRequest request)
        {
            return ExecuteWork(() =>
                    _overheadCostScheduleItemUpdateDomainService.PasteCostEstimateLines(_currentContext.ProjectId, request)
            );
        }

        public OverheadCostScheduleClearCostEstimateResponse ClearCostEstimateLines(OverheadCostScheduleClearCostEstimateRequest request)
        {
            return ExecuteWork(() =>
                    _overheadCostScheduleItemUpdateDomainService.ClearCostEstimateLines(_currentContext.ProjectId, request)
            );
        }

        /// <summary>
        /// Reverts a cost estimate line paste; it pairs with PasteCostEstimateLines.
        /// </summary>
        public OverheadCostScheduleItemRevertCostEstimateLinesPasteResponse RevertCostEstimateLinesPaste(RevertOverheadCostScheduleCostEstimateLinesPasteRequest request)
        {
            return ExecuteWork(() =>
                    _overheadCostScheduleItemUpdateDomainService.RevertCostEstimateLinesPaste(_currentContext.ProjectId, request)
            );
        }

        /// <summary>
        /// Reverts a clear; it pairs with ClearCostEstimateLines.
        /// </summary>
        public OverheadCostScheduleItemRevertClearCostEstimateLinesResponse RevertClearCostEstimateLines(RevertOverheadCostScheduleClearCostEstimateLinesRequest request)
        {
            return ExecuteWork(() =>
                    _overheadCostScheduleItemUpdateDomainService.RevertClearCostEstimateLines(_currentContext.ProjectId, request)
            );
        }

        /// <summary>
        /// Highlight and the text-format updates that follow (underline, italics, bold, page
        /// breaks, duration types and durations) send project id, client id and the Requests batch.
        /// </summary>
        public UpdateOverheadCostScheduleItemHighlightResponse UpdateHighlight(UpdateOverheadCostScheduleHighlightRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateHighlight(_currentContext.ProjectId, 
                                                   _currentContext.ClientId, 
                                                   request.Requests)
            );
        }

        public UpdateOverheadCostScheduleItemUnderlineResponse UpdateUnderline(UpdateOverheadCostScheduleUnderlineRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateUnderline(_currentContext.ProjectId, 
                                                   _currentContext.ClientId, 
                                                   request.Requests)
            );
        }

        public UpdateOverheadCostScheduleItemItalicsResponse UpdateItalics(UpdateOverheadCostScheduleItalicsRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateItalics(_currentContext.ProjectId, 
                                                   _currentContext.ClientId, 
                                                   request.Requests)
            );
        }

        public UpdateOverheadCostScheduleItemBoldResponse UpdateBold(UpdateOverheadCostScheduleBoldRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateBold(_currentContext.ProjectId, 
                                                   _currentContext.ClientId, 
                                                   request.Requests)
            );
        }

        public UpdateOverheadCostScheduleItemPageBreaksResponse UpdatePageBreaks(UpdateOverheadCostSchedulePageBreaksRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdatePageBreaks(_currentContext.ProjectId, 
                                                   _currentContext.ClientId, 
                                                   request.Requests)
            );
        }

        public UpdateOverheadCostScheduleItemDurationTypeResponse UpdateDurationTypes(UpdateOverheadCostScheduleDurationTypeRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateDurationTypes(_currentContext.ProjectId, 
                                                   _currentContext.ClientId, 
                                                   request.Requests)
            );
        }

        public UpdateOverheadCostScheduleItemDurationsResponse UpdateDurations(UpdateOverheadCostScheduleDurationRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemUpdateDomainService.UpdateDurations(_currentContext.ProjectId, 
                                                   _currentContext.ClientId, 
                                                   request.Requests)
            );
        }

        /// <summary>
        /// The note commands pass the context's Username rather than its ClientId, alongside the
        /// project id and the target schedule item ids.
        /// </summary>
        public AddOverheadCostScheduleItemNoteToScheduleItemsResponse AddItemNoteToScheduleItems(AddItemNoteToOverheadCostScheduleItemRequest request)
        {
            return ExecuteWork(() => 
                _overheadCostScheduleItemNoteLinkDomainService.AddItemNoteToScheduleItems(
                    _currentContext.ProjectId, _currentContext.Username, request.ScheduleItemIds));
        }

        /// <summary>
        /// Links the existing note NoteId to every id in ScheduleItemIds in one call, recorded
        /// under the current username.
        /// </summary>
        public LinkOverheadCostScheduleItemNoteToItemsResponse LinkNoteToItems(LinkNoteToOverheadCostScheduleItemsRequest request)
        {
            return ExecuteWork(() => 
                _overheadCostScheduleItemNoteLinkDomainService.LinkNoteToItems(
                    _currentContext.ProjectId, _currentContext.Username, request.NoteId, request.ScheduleItemIds));
        }

        /// <summary>
        /// Removes the given note links from the given items. Unlike the two note commands above,
        /// no username is passed.
        /// </summary>
        public RemoveOverheadCostScheduleItemLinkToItemNotesResponse RemoveLinkToItemNotes(RemoveLinkToOverheadCostScheduleItemNotesRequest request)
        {
            return ExecuteWork(() =>
                _overheadCostScheduleItemNoteLinkDomainService.RemoveLinkToItemNotes(
                    _currentContext.ProjectId, request.ScheduleItemIds, request.ItemNoteIds));
        }

        /// <summary>
        /// The only command that passes no separate project id. CreateRequest builds the domain
        /// argument from the whole current context, and it runs inside the lambda, so the context
        /// is read when ExecuteWork executes it.
        /// </summary>
        public ReplaceOverheadCostTextResponse ReplaceText(ReplaceOverheadCostScheduleTextRequest request)
        {
            return ExecuteWork(() => _overheadCostScheduleItemUpdateDomainService.ReplaceText(request.CreateRequest(_currentContext)));
        }
    }
}
