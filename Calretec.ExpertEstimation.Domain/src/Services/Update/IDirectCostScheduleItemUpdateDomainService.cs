/*
 * Declares the update operations on direct cost schedule items. They cover field edits (numbers,
 * descriptions, quantities, formulas, units, types, states, resources and nominations), display
 * flags, allocation and weighting values, user columns and anticipated values. Structural changes
 * such as move, indent and outdent are included, as are paste and clear of cost estimate lines.
 * Several calls come in forward and reverting pairs, for example MoveItems with RevertMoveItems
 * and PasteCostEstimateLines with RevertCostEstimateLinesPaste. Some restore calls take an
 * undoable operation id. The void methods near the end cover work tied to removed items,
 * reallocation, define-based quantities and undo operations.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IDirectCostScheduleItemUpdateDomainService
    {
        /// <summary>
        /// Most per-field edits take an int clientId alongside the project id. The move, indent and
        /// outdent calls, UpdateQuantity, the cost estimate line calls and the define calls do not.
        /// </summary>
        UpdateDirectCostScheduleItemNumberResponse UpdateItemNumbers(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemItemNumberRequestDto> requests);
        /// <summary>
        /// Move and its revert each take one request object rather than a sequence of per-item
        /// requests.
        /// </summary>
        DirectCostScheduleMoveResponse MoveItems(Guid projectId, DirectCostScheduleMoveRequest request);
        DirectCostScheduleRevertMoveResponse RevertMoveItems(Guid projectId, DirectCostScheduleRevertMoveRequest request);
        UpdateDirectCostScheduleDescriptionResponse UpdateDescriptions(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemDescriptionRequestDto> requests);
        UpdateDirectCostScheduleEstimatedQuantitiesResponse UpdateEstimateQuantities(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemEstimatedQuantityRequestDto> requests);
        /// <summary>
        /// Formula edits return a prorata response. The matching RestoreFormula below additionally
        /// requires an undoable operation id.
        /// </summary>
        UpdateDirectCostScheduleItemFormulaProrataResponse UpdateFormulas(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemFormulaRequestDto> requests);
        DirectCostScheduleUpdateProvisionalSumsResponse UpdateProvisionalSums(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemProvisionalSumRequestDto> requests);
        UpdateDirectCostScheduleResourcesResponse UpdateResources(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemResourcesRequestDto> requests);
        UpdateDirectCostScheduleItemMatrixItemIdentifiersResponse UpdateMatrixItemIdentifiers(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemMatrixItemIdentifierRequestDto> requests);
        UpdateDirectCostScheduleUnitsResponse UpdateUnits(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemUnitsRequestDto> requests);
        UpdateDirectCostScheduleExcludeFromProjectResponse UpdateExcludedFromProject(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemExcludeFromProjectRequestDto> requests);
        UpdateDirectCostScheduleItemTypesResponse UpdateItemTypes(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemItemTypesRequestDto> requests);
        UpdateDirectCostScheduleItemStatesResponse UpdateItemStates(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemItemStatesRequestDto> requests);
        DirectCostScheduleUpdateNominationsResponse UpdateNominations(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemNominationRequestDto> requests);
        /// <summary>
        /// Takes a List of UpdateQuantityRequestDto, a type name also used by
        /// UpdateQuantityFromDefines below for its prorata requests.
        /// </summary>
        UpdateDirectCostScheduleItemQuantityProrataResponse UpdateQuantity(Guid projectId, List<UpdateQuantityRequestDto> requests);
        /// <summary>
        /// Indent takes bare item ids and a nullable undoable operation id. Outdent instead takes a
        /// list of ids plus a map from Guid to an original IsHidden flag.
        /// </summary>
        UpdateDirectCostScheduleIndentResponse IndentScheduleItems(Guid projectId, IEnumerable<Guid> requests, Guid? undoableOperationId);
        UpdateDirectCostScheduleOutdentResponse OutdentScheduleItems(Guid projectId, List<Guid> requestIds, IDictionary<Guid, bool> requestOriginalIsHiddenValues);
        /// <summary>
        /// RestoreFormula and RestoreQuantity require a non-nullable undoable operation id, unlike
        /// IndentScheduleItems, where it may be null.
        /// </summary>
        DirectCostScheduleRestoreFormulaResponse RestoreFormula(Guid projectId, int clientId, IEnumerable<DirectCostScheduleItemFormulaRestoreDto> requests, Guid undoableOperationId);
        DirectCostScheduleRestoreQuantityResponse RestoreQuantity(Guid projectId, IEnumerable<DirectCostScheduleItemQuantityRestoreDto> requests, Guid undoableOperationId);
        /// <summary>
        /// Restoring item types takes one request object, with no client id.
        /// </summary>
        RevertDirectCostScheduleRestoreItemTypesResponse RestoreItemTypes(Guid projectId, RestoreDirectCostScheduleItemTypesRequest request);
        /// <summary>
        /// Works on a single schedule item, addressed by scheduleItemId, with one
        /// UpdateCostEstimateDto.
        /// </summary>
        UpdateDirectCostScheduleItemCostEstimateResponse UpdateCostEstimate(Guid projectId, Guid scheduleItemId, UpdateCostEstimateDto costEstimateDto);
        /// <summary>
        /// Takes DTOs that carry a provisional sum's previous state, alongside the client id.
        /// </summary>
        RevertDirectCostScheduleProvisionalSumResponse RestoreProvisionalSum(Guid projectId, int clientId, IEnumerable<DirectCostScheduleItemProvisionalSumChangingPreviousStateDto> requests);
        /// <summary>
        /// Paste and clear each have a revert call below that takes its own request type.
        /// </summary>
        DirectCostScheduleCostEstimatePasteResponse PasteCostEstimateLines(Guid projectId, DirectCostScheduleCostEstimatePasteRequest request);
        DirectCostScheduleClearCostEstimateResponse ClearCostEstimateLines(Guid projectId, DirectCostScheduleClearCostEstimateRequest request);
        DirectCostScheduleItemRevertCostEstimateLinesPasteResponse RevertCostEstimateLinesPaste(Guid projectId, RevertDirectCostScheduleCostEstimateLinesPasteRequest request);
        DirectCostScheduleItemRevertClearCostEstimateLinesResponse RevertClearCostEstimateLines(Guid projectId, RevertDirectCostScheduleClearCostEstimateLinesRequest request);
        /// <summary>
        /// Each display flag from IsHidden through page breaks is set through a separate call with
        /// its own request DTO and response type.
        /// </summary>
        UpdateDirectCostScheduleItemIsHiddenResponse UpdateIsHidden(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemIsHiddenRequestDto> requests);
        UpdateDirectCostScheduleItemRepresentsResponse UpdateRepresents(Guid projectId, int clientId, IEnumerable<UpdateCostScheduleItemRepresentsRequestDto> requests);
        UpdateDirectCostScheduleItemHighlightResponse UpdateHighlight(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemHighlightRequestDto> requests);
        UpdateDirectCostScheduleItemUnderlineResponse UpdateUnderline(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemUnderlineRequestDto> requests);
        UpdateDirectCostScheduleItemItalicsResponse UpdateItalics(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemItalicsRequestDto> requests);
        UpdateDirectCostScheduleItemBoldResponse UpdateBold(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemBoldRequestDto> requests);
        UpdateDirectCostScheduleItemPageBreaksResponse UpdatePageBreaks(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemPageBreakRequestDto> requests);
        /// <summary>
        /// The weighting, percentage and allocated-to calls take request DTOs whose names start
        /// with UpdateSpecific, unlike the other per-item requests.
        /// </summary>
        UpdateDirectCostScheduleItemWeightingsResponse UpdateItemWeightings(Guid projectId, int clientId, IEnumerable<UpdateSpecificDirectCostScheduleItemItemWeightingRequestDto> requests);
        UpdateDirectCostScheduleItemTotalPercentageAllocatedResponse UpdateTotalPercentageAllocated(Guid projectId, int clientId, IEnumerable<UpdateSpecificDirectCostScheduleItemTotalPercentageAllocatedRequestDto> requests);
        UpdateDirectCostScheduleItemDirectPercentageAllocatedResponse UpdateDirectPercentageAllocated(Guid projectId, int clientId, IEnumerable<UpdateSpecificDirectCostScheduleItemPercentageAllocatedRequestDto> requests);
        UpdateDirectCostScheduleItemDirectAllocatedToResponse UpdateDirectAllocatedTo(Guid projectId, int clientId, IEnumerable<UpdateSpecificDirectCostScheduleItemAllocatedToRequestDto> requests);
        UpdateDirectCostScheduleItemUserColumnValuesResponse UpdateUserColumnValues(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemUserColumnValueRequestDto> requests);
        UpdateDirectCostScheduleItemAnticipatedValueResponse UpdateAnticipatedValues(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemAnticipatedValueRequestDto> requests);
        /// <summary>
        /// Define lists are saved for one schedule item per call, with the item id passed last.
        /// </summary>
        SaveQuestionDefinesForScheduleItemResponse SaveQuestionDefines(Guid projectId, QuestionDefineListDto data, Guid scheduleItemId);
        SaveManagedDefinesResponse SaveManagedDefines(Guid projectId, ManagedDefineListDto data, Guid scheduleItemId);
        /// <summary>
        /// Duration types and durations are separate calls, each with its own per-item request.
        /// </summary>
        UpdateDirectCostScheduleItemDurationTypeResponse UpdateDurationTypes(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemDurationTypeRequestDto> requests);
        UpdateDirectCostScheduleItemDurationsResponse UpdateDurations(Guid projectId, int clientId, IEnumerable<UpdateDirectCostScheduleItemDurationRequestDto> requests);
        /// <summary>
        /// Takes only an undo operation id, with no project id.
        /// </summary>
        void RevertDirectCostDataRelayOperation(Guid undoOperationId);
        /// <summary>
        /// Receives the removed items as IDirectCostScheduleItem domain entities rather than DTOs.
        /// </summary>
        void RemoveHiddenAllocationsForDeletedScheduleItems(Guid projectId, IEnumerable<IDirectCostScheduleItem> removedItems);
        /// <summary>
        /// The percentageAllocated parameter is a nullable decimal, so null is accepted.
        /// </summary>
        void ReallocateDirectScheduleItem(Guid projectId, Guid hiddenItemId, Guid directId, decimal? percentageAllocated);
        void UpdateQuantityFromDefines(Guid projectId, IEnumerable<UpdateQuantityRequestDto> prorataRequests);
        /// <summary>
        /// Takes the request wrapped in RequestBase, with no separate project id parameter.
        /// </summary>
        ReplaceDirectCostTextResponse ReplaceText(RequestBase<ReplaceDirectCostScheduleTextRequest> req);
    }
}
