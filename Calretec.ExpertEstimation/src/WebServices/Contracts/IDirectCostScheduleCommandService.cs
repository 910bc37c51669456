/*
 * Declares the WCF command contract for changing direct cost schedule items: adding, inserting,
 * removing, pasting and moving rows, changing per-item fields and text formatting, and handling
 * notes and cost estimate lines. Each operation is a request-reply call that takes one request
 * object, mostly from the WebServices.DirectCostSchedule namespace, and returns its own response
 * type. Each operation also carries ProtoBehavior, so protobuf-net rather than the default WCF
 * serializer encodes that call's messages. Nothing in the contract links an operation to its
 * Revert or Restore counterpart or fixes an order of calls.
 */
using System.ServiceModel;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    /// <summary>
    /// Clients bind to the Name given to ServiceContract, DirectCostScheduleCommand, and not to the
    /// interface name. Renaming the interface leaves the wire contract unchanged, but changing this
    /// string breaks clients built against it. StreamedResponseData also appears on the query
    /// contract, but not on the function metadata or global define contracts.
    /// </summary>
    [ProtoContract]
    [ServiceContract(Name = "DirectCostScheduleCommand")]
    [StreamedResponseData]
    public interface IDirectCostScheduleCommandService
    {
        /// <summary>
        /// No OperationContract sets a Name, so WCF uses each method name as the operation name.
        /// Methods must therefore keep distinct names: an overload would fail when WCF builds the
        /// contract description, and renaming a method changes the operation that clients call.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        AddDirectScheduleItemsResponse AddScheduleItems(AddDirectScheduleItemsRequest request);

        [OperationContract]
        [ProtoBehavior]
        InsertBlankDirectScheduleItemsResponse InsertBlankScheduleItems(InsertBlankDirectScheduleItemsRequest request);

        [OperationContract]
        [ProtoBehavior]
        RemoveDirectScheduleItemsResponse RemoveScheduleItems(RemoveDirectScheduleItemsRequest request);

        [OperationContract]
        [ProtoBehavior]
        DirectCostScheduleItemPasteResponse Paste(DirectCostSchedulePasteRequest request);

        /// <summary>
        /// Move and RevertMove each take a separate request type. The contract itself does not tie
        /// a revert to the move it reverses.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        DirectCostScheduleMoveResponse Move(DirectCostScheduleMoveRequest request);

        [OperationContract]
        [ProtoBehavior]
        DirectCostScheduleRevertMoveResponse RevertMove(DirectCostScheduleRevertMoveRequest request);

        [OperationContract]
        [ProtoBehavior]
        DirectCostScheduleSpecialPasteResponse SpecialPaste(DirectCostScheduleSpecialPasteRequest request);

        /// <summary>
        /// The response type for UpdateQuantity carries Prorata in its name, as the one for
        /// UpdateFormulas does, although neither request type does. When tracing a result, look the
        /// response up by its own name.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemQuantityProrataResponse UpdateQuantity(UpdateDirectCostScheduleQuantityRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleIndentResponse IndentScheduleItems(UpdateDirectCostScheduleIndentRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleOutdentResponse OutdentScheduleItems(UpdateDirectCostScheduleOutdentRequest request);

        [OperationContract]
        [ProtoBehavior]
        ReInsertDirectCostScheduleItemsResponse ReInsert(ReinsertDirectCostScheduleItemsRequest request);

        /// <summary>
        /// RestoreQuantity is the only operation here whose parameter is named dto instead of
        /// request. WCF takes the message part name from the parameter name, so renaming this
        /// parameter changes the message.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        DirectCostScheduleRestoreQuantityResponse RestoreQuantity(DirectCostScheduleItemQuantityRestoreRequest dto);

        /// <summary>
        /// PasteCostEstimateLines and ClearCostEstimateLines each have a separate revert operation
        /// further down, RevertCostEstimateLinesPaste and RevertClearCostEstimateLines. Each of
        /// those has its own request and response types.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        DirectCostScheduleCostEstimatePasteResponse PasteCostEstimateLines(DirectCostScheduleCostEstimatePasteRequest request);

        [OperationContract]
        [ProtoBehavior]
        DirectCostScheduleClearCostEstimateResponse ClearCostEstimateLines(DirectCostScheduleClearCostEstimateRequest request);

        [OperationContract]
        [ProtoBehavior]
        DirectCostScheduleItemRevertCostEstimateLinesPasteResponse RevertCostEstimateLinesPaste(RevertDirectCostScheduleCostEstimateLinesPasteRequest request);

        [OperationContract]
        [ProtoBehavior]
        DirectCostScheduleItemRevertClearCostEstimateLinesResponse RevertClearCostEstimateLines(RevertDirectCostScheduleClearCostEstimateLinesRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemNumberResponse UpdateItemNumbers(UpdateDirectCostScheduleItemNumberRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleDescriptionResponse UpdateDescriptions(UpdateDirectCostScheduleDescriptionRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleEstimatedQuantitiesResponse UpdateEstimatedQuantities(UpdateDirectCostScheduleEstimatedQuantityRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemFormulaProrataResponse UpdateFormulas(UpdateDirectCostScheduleFormulaRequest request);

        [OperationContract]
        [ProtoBehavior]
        DirectCostScheduleRestoreFormulaResponse RestoreFormula(DirectCostScheduleItemFormulaRestoreRequest request);

        /// <summary>
        /// RestoreProvisionalSum takes and returns types whose names begin with Revert, not
        /// Restore. Search for those Revert names when following this call.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        RevertDirectCostScheduleProvisionalSumResponse RestoreProvisionalSum(RevertDirectCostScheduleProvisionalSumRequest request);

        [OperationContract]
        [ProtoBehavior]
        DirectCostScheduleUpdateProvisionalSumsResponse UpdateProvisionalSums(UpdateDirectCostScheduleProvisionalSumRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleResourcesResponse UpdateResources(UpdateDirectCostScheduleResourcesRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleUnitsResponse UpdateUnits(UpdateDirectCostScheduleUnitsRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleExcludeFromProjectResponse UpdateExcludedFromProject(UpdateDirectCostScheduleExcludeFromProjectRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemTypesResponse UpdateItemTypes(UpdateDirectCostScheduleItemTypesRequest request);

        /// <summary>
        /// Here the request type is named Restore while the response type is named Revert. Each
        /// must be looked up under its own name.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        RevertDirectCostScheduleRestoreItemTypesResponse RestoreItemTypes(RestoreDirectCostScheduleItemTypesRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemStatesResponse UpdateItemStates(UpdateDirectCostScheduleItemStatesRequest request);

        [OperationContract]
        [ProtoBehavior]
        DirectCostScheduleUpdateNominationsResponse UpdateNominations(UpdateDirectCostScheduleNominationsRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemMatrixItemIdentifiersResponse UpdateMatrixItemIdentifiers(UpdateDirectCostScheduleMatrixItemIdentifiersRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemIsHiddenResponse UpdateIsHidden(UpdateDirectCostScheduleIsHiddenRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemRepresentsResponse UpdateRepresents(UpdateDirectCostScheduleItemRepresentsRequest request);

        /// <summary>
        /// Highlight, underline, italics and bold are four separate operations with separate
        /// request types. Changing several text styles on the same items therefore takes one call
        /// per style.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemHighlightResponse UpdateHighlight(UpdateDirectCostScheduleHighlightRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemUnderlineResponse UpdateUnderline(UpdateDirectCostScheduleUnderlineRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemItalicsResponse UpdateItalics(UpdateDirectCostScheduleItalicsRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemBoldResponse UpdateBold(UpdateDirectCostScheduleBoldRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemPageBreaksResponse UpdatePageBreaks(UpdateDirectCostSchedulePageBreaksRequest request);

        /// <summary>
        /// This operation and the three after it, through UpdateDirectAllocatedTo, take request
        /// types whose names begin with UpdateSpecific. The other update operations in this
        /// contract do not.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemWeightingsResponse UpdateItemWeightings(UpdateSpecificDirectCostScheduleItemItemWeightingRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemTotalPercentageAllocatedResponse UpdateTotalPercentageAllocated(UpdateSpecificDirectCostScheduleItemTotalPercentageAllocatedRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemDirectPercentageAllocatedResponse UpdateDirectPercentageAllocated(UpdateSpecificDirectCostScheduleItemPercentageAllocatedRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemDirectAllocatedToResponse UpdateDirectAllocatedTo(UpdateSpecificDirectCostScheduleItemAllocatedToRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemUserColumnValuesResponse UpdateUserColumnValues(UpdateDirectCostScheduleUserColumnValuesRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemDurationTypeResponse UpdateDurationTypes(UpdateDirectCostScheduleDurationTypeRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemDurationsResponse UpdateDurations(UpdateDirectCostScheduleDurationRequest request);

        [OperationContract]
        [ProtoBehavior]
        AddDirectCostScheduleItemNoteToScheduleItemsResponse AddItemNoteToScheduleItems(AddItemNoteToDirectCostScheduleItemRequest request);

        [OperationContract]
        [ProtoBehavior]
        LinkDirectCostScheduleItemNoteToItemsResponse LinkNoteToItems(LinkNoteToDirectCostScheduleItemsRequest request);

        [OperationContract]
        [ProtoBehavior]
        RemoveDirectCostScheduleItemLinkToItemNotesResponse RemoveLinkToItemNotes(RemoveLinkToDirectCostScheduleItemNotesRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDirectCostScheduleItemAnticipatedValueResponse UpdateAnticipatedValue(
        UpdateDirectCostScheduleItemAnticipatedValueRequest request);

        /// <summary>
        /// The response type omits Schedule from its name (ReplaceDirectCostTextResponse), while
        /// the request type keeps it.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        ReplaceDirectCostTextResponse ReplaceText(
            ReplaceDirectCostScheduleTextRequest request);
    }
}
