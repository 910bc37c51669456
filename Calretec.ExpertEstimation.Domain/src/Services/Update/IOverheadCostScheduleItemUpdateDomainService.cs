/*
 * Declares edits to the items of a project's overhead cost schedule: per-field batch updates,
 * pasting and clearing cost estimate lines, moves, indenting, defines, text replacement and
 * allocation upkeep. Most field updates take the project id, a client id and an enumerable of
 * per-item request DTOs, and each returns a response specific to its field. Several operations are
 * paired with a revert or restore call, and some of these take an undoable operation id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Calretec.ExpertEstimation.WebServices.Shared;
using UpdateQuantityRequestDto = Calretec.ExpertEstimation.WebServices.Shared.UpdateQuantityRequestDto;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IOverheadCostScheduleItemUpdateDomainService
    {
        /// <summary>
        /// Item numbers, descriptions and estimated quantities follow the common batch shape:
        /// project id, client id and an enumerable of requests.
        /// </summary>
        UpdateOverheadCostScheduleItemNumberResponse UpdateItemNumbers(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemItemNumberRequestDto> requests);
        UpdateOverheadCostScheduleDescriptionResponse UpdateDescriptions(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemDescriptionRequestDto> requests);
        UpdateOverheadCostScheduleEstimatedQuantitiesResponse UpdateEstimateQuantities(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemEstimatedQuantityRequestDto> requests);
        /// <summary>
        /// Unlike most batch updates, this takes no client id and uses the shared
        /// UpdateQuantityRequestDto alias. UpdateQuantityFromDefines takes the same request type
        /// but returns nothing.
        /// </summary>
        UpdateOverheadCostScheduleItemQuantityProrataResponse UpdateQuantity(Guid projectId, IEnumerable<UpdateQuantityRequestDto> requests);
        UpdateOverheadCostScheduleItemRepresentsResponse UpdateRepresents(Guid projectId, int clientId, IEnumerable<UpdateCostScheduleItemRepresentsRequestDto> requests);
        /// <summary>
        /// Takes an undoable operation id along with the restore DTOs, as RestoreFormula does for
        /// formulas.
        /// </summary>
        OverheadCostScheduleRestoreQuantityResponse RestoreQuantity(Guid projectId, IEnumerable<OverheadCostScheduleItemQuantityRestoreDto> requests, Guid undoableOperationId);
        /// <summary>
        /// Targets one schedule item by id with one cost estimate DTO, rather than a batch.
        /// </summary>
        UpdateOverheadCostScheduleItemCostEstimateResponse UpdateCostEstimate(Guid projectId, Guid scheduleItemId, UpdateCostEstimateDto costEstimateDto);
        /// <summary>
        /// Moves are paired with RevertMoveItems, which takes its own revert request type rather
        /// than the move response.
        /// </summary>
        OverheadCostScheduleMoveResponse MoveItems(Guid projectId, OverheadCostScheduleMoveRequest request);
        OverheadCostScheduleRevertMoveResponse RevertMoveItems(Guid projectId, OverheadCostScheduleRevertMoveRequest request);
        /// <summary>
        /// Pasting and clearing cost estimate lines each have a matching revert call below that
        /// takes a dedicated revert request.
        /// </summary>
        OverheadCostScheduleCostEstimatePasteResponse PasteCostEstimateLines(Guid projectId, OverheadCostScheduleCostEstimatePasteRequest request);
        OverheadCostScheduleClearCostEstimateResponse ClearCostEstimateLines(Guid projectId, OverheadCostScheduleClearCostEstimateRequest request);
        OverheadCostScheduleItemRevertCostEstimateLinesPasteResponse RevertCostEstimateLinesPaste(Guid projectId, RevertOverheadCostScheduleCostEstimateLinesPasteRequest request);
        OverheadCostScheduleItemRevertClearCostEstimateLinesResponse RevertClearCostEstimateLines(Guid projectId, RevertOverheadCostScheduleClearCostEstimateLinesRequest request);
        /// <summary>
        /// Excluded-from-project, resources, units, item states and item types are separate batch
        /// calls of the same shape.
        /// </summary>
        UpdateOverheadCostScheduleExcludeFromProjectResponse UpdateExcludedFromProject(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemExcludeFromProjectRequestDto> requests);
        UpdateOverheadCostScheduleResourcesResponse UpdateResources(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemResourcesRequestDto> requests);
        UpdateOverheadCostScheduleUnitsResponse UpdateUnits(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemUnitsRequestDto> requests);
        UpdateOverheadCostScheduleItemStatesResponse UpdateItemStates(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemItemStatesRequestDto> requests);
        UpdateOverheadCostScheduleItemTypesResponse UpdateItemTypes(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemItemTypesRequestDto> requests);
        UpdateOverheadCostScheduleItemFormulaProrataResponse UpdateFormulas(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemFormulaRequestDto> requests);
        OverheadCostScheduleRestoreFormulaResponse RestoreFormula(Guid projectId, int clientId, IEnumerable<OverheadCostScheduleItemFormulaRestoreDto> requests, Guid undoableOperationId);
        /// <summary>
        /// The weighting and allocation updates use request DTOs whose names start with
        /// UpdateSpecific, unlike the other field updates.
        /// </summary>
        UpdateOverheadCostScheduleItemWeightingsResponse UpdateItemWeightings(Guid projectId, int clientId, IEnumerable<UpdateSpecificOverheadCostScheduleItemItemWeightingRequestDto> requests);
        UpdateOverheadCostScheduleItemTotalPercentageAllocatedResponse UpdateTotalPercentageAllocated(Guid projectId, int clientId, IEnumerable<UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequestDto> requests);
        UpdateOverheadCostScheduleItemDirectPercentageAllocatedResponse UpdateDirectPercentageAllocated(Guid projectId, int clientId, IEnumerable<UpdateSpecificOverheadCostScheduleItemPercentageAllocatedRequestDto> requests);
        UpdateOverheadCostScheduleItemDirectAllocatedToResponse UpdateDirectAllocatedTo(Guid projectId, int clientId, IEnumerable<UpdateSpecificOverheadCostScheduleItemAllocatedToRequestDto> requests);
        /// <summary>
        /// Indent takes an optional undoable operation id, while OutdentScheduleItems takes only
        /// the item ids, so only the indent call accepts one.
        /// </summary>
        UpdateOverheadCostScheduleIndentResponse IndentScheduleItems(Guid projectId, List<Guid> requestIds, Guid? undoableOperationId);
        UpdateOverheadCostScheduleOutdentResponse OutdentScheduleItems(Guid projectId, List<Guid> requestIds);
        UpdateOverheadCostScheduleItemUserColumnValuesResponse UpdateUserColumnValues(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemUserColumnValueRequestDto> requests);
        /// <summary>
        /// Question defines and managed defines are saved for one schedule item, with the item id
        /// passed after the define list.
        /// </summary>
        SaveQuestionDefinesForScheduleItemResponse SaveQuestionDefines(Guid projectId, QuestionDefineListDto data, Guid scheduleItemId);
        SaveManagedDefinesResponse SaveManagedDefines(Guid projectId, ManagedDefineListDto data, Guid scheduleItemId);
        UpdateOverheadCostScheduleItemAnticipatedValueResponse UpdateAnticipatedValues(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemAnticipatedValueRequestDto> requests);
        /// <summary>
        /// Highlight, underline, italics, bold and page breaks are each updated by a separate batch
        /// call with its own request type.
        /// </summary>
        UpdateOverheadCostScheduleItemHighlightResponse UpdateHighlight(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemHighlightRequestDto> requests);
        UpdateOverheadCostScheduleItemUnderlineResponse UpdateUnderline(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemUnderlineRequestDto> requests);
        UpdateOverheadCostScheduleItemItalicsResponse UpdateItalics(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemItalicsRequestDto> requests);
        UpdateOverheadCostScheduleItemBoldResponse UpdateBold(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemBoldRequestDto> requests);
        UpdateOverheadCostScheduleItemPageBreaksResponse UpdatePageBreaks(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemPageBreakRequestDto> requests);
        /// <summary>
        /// Duration types and duration values are updated by separate calls.
        /// </summary>
        UpdateOverheadCostScheduleItemDurationTypeResponse UpdateDurationTypes(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemDurationTypeRequestDto> requests);
        UpdateOverheadCostScheduleItemDurationsResponse UpdateDurations(Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemDurationRequestDto> requests);
        /// <summary>
        /// Takes only an undo operation id and no project id, unlike the other members.
        /// </summary>
        void RevertOverheadCostDataRelayOperation(Guid undoOperationId);
        /// <summary>
        /// Receives the deleted items as ICostScheduleItem instances rather than as ids.
        /// </summary>
        void RemoveAllocationsForDeletedScheduleItems(Guid projectId, IEnumerable<ICostScheduleItem> costScheduleItems);
        /// <summary>
        /// Names one overhead id and one direct id, and the nullable percentage lets callers pass
        /// no value.
        /// </summary>
        void ReallocateDirectScheduleItem(Guid projectId, Guid overheadId, Guid directId, decimal? percentageAllocated);
        void UpdateQuantityFromDefines(Guid projectId, IEnumerable<UpdateQuantityRequestDto> prorataRequests);
        /// <summary>
        /// Text replacement takes its arguments in a RequestBase wrapper instead of a project id
        /// parameter.
        /// </summary>
        ReplaceOverheadCostTextResponse ReplaceText(Calretec.ExpertEstimation.Dtos.RequestBase<ReplaceOverheadCostScheduleTextRequest> req);
    }
}
