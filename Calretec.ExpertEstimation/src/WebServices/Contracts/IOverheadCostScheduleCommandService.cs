/*
 * Declares the WCF command contract for overhead cost schedule items: each member is one service
 * operation that takes a single request message and returns a single response message. Every
 * operation carries ProtoBehavior, so its messages travel as protobuf-net payloads rather than
 * through the default data contract serializer. The interface holds no state and sets no call
 * order. Any sequencing between operations, such as a move followed by its revert, is left to
 * callers and the implementing service.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;

using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
namespace Calretec.ExpertEstimation.WebServices.Contracts
{
  /// <summary>
  /// The overhead cost schedule item command web service contract.
  /// </summary>
  [ServiceContract(Name = "OverheadCostScheduleCommand")]
  [ProtoContract]
  public interface IOverheadCostScheduleCommandService
  {
    /// <summary>
    /// OperationContract exposes the method under its own name as an operation of the contract that
    /// ServiceContract names "OverheadCostScheduleCommand". Renaming the interface therefore leaves
    /// the wire contract name unchanged, but renaming a method changes the operation that clients
    /// call.
    /// </summary>
    [OperationContract]
    [ProtoBehavior]
    AddOverheadScheduleItemsResponse AddScheduleItems(AddOverheadScheduleItemsRequest request);

    /// <summary>
    /// ProtoBehavior applies per operation. Dropping it from one member switches only that
    /// operation back to the default serializer, and clients that expect protobuf for it would no
    /// longer match its messages.
    /// </summary>
    [OperationContract]
    [ProtoBehavior]
    InsertBlankOverheadScheduleItemsResponse InsertBlankScheduleItems(InsertBlankOverheadScheduleItemsRequest request);

    /// <summary>
    /// The request and response types must be protobuf-serializable in full, including nested
    /// members, because ProtoBehavior hands the whole object graph to protobuf-net.
    /// </summary>
    [OperationContract]
    [ProtoBehavior]
    RemoveOverheadScheduleItemsResponse RemoveScheduleItems(
        RemoveOverheadScheduleItemsRequest request);

    [OperationContract]
    [ProtoBehavior]
    OverheadCostScheduleItemPasteResponse Paste(OverheadCostSchedulePasteRequest request);

    /// <summary>
    /// Move and RevertMove use separate request and response types. The contract carries no link
    /// between a move and its revert, so the caller must supply in the revert request whatever
    /// identifies the earlier change.
    /// </summary>
    [OperationContract]
    [ProtoBehavior]
    OverheadCostScheduleMoveResponse Move(OverheadCostScheduleMoveRequest request);

    [OperationContract]
    [ProtoBehavior]
    OverheadCostScheduleRevertMoveResponse RevertMove(OverheadCostScheduleRevertMoveRequest request);

    [OperationContract]
    [ProtoBehavior]
    OverheadCostScheduleSpecialPasteResponse SpecialPaste(OverheadCostScheduleSpecialPasteRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleItemNumberResponse UpdateItemNumbers(UpdateOverheadCostScheduleItemNumberRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleDescriptionResponse UpdateDescriptions(UpdateOverheadCostScheduleDescriptionRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleEstimatedQuantitiesResponse UpdateEstimatedQuantities(UpdateOverheadCostScheduleEstimatedQuantityRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleExcludeFromProjectResponse UpdateExcludedFromProject(UpdateOverheadCostScheduleExcludeFromProjectRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleResourcesResponse UpdateResources(UpdateOverheadCostScheduleResourcesRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleUnitsResponse UpdateUnits(UpdateOverheadCostScheduleUnitsRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleItemStatesResponse UpdateItemStates(UpdateOverheadCostScheduleItemStatesRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleItemTypesResponse UpdateItemTypes(UpdateOverheadCostScheduleItemTypesRequest request);

    /// <summary>
    /// The response type name mentions prorata while the request type name does not. WCF pairs them
    /// only through this signature, so either type can be renamed on its own as long as this
    /// declaration follows.
    /// </summary>
    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleItemFormulaProrataResponse UpdateFormulas(UpdateOverheadCostScheduleFormulaRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleItemQuantityProrataResponse UpdateQuantity(UpdateOverheadCostScheduleQuantityRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleItemRepresentsResponse UpdateRepresents(UpdateOverheadCostScheduleItemRepresentsRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleIndentResponse IndentScheduleItems(UpdateOverheadCostScheduleIndentRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleOutdentResponse OutdentScheduleItems(UpdateOverheadCostScheduleOutdentRequest request);

    [OperationContract]
    [ProtoBehavior]
    ReInsertOverheadCostScheduleItemsResponse ReInsert(ReinsertOverheadCostScheduleItemsRequest request);

    /// <summary>
    /// PasteCostEstimateLines, ClearCostEstimateLines and the two Revert operations below are
    /// paired by name only. Each one is an independent operation with its own request and response
    /// types.
    /// </summary>
    [OperationContract]
    [ProtoBehavior]
    OverheadCostScheduleCostEstimatePasteResponse PasteCostEstimateLines(OverheadCostScheduleCostEstimatePasteRequest request);

    [OperationContract]
    [ProtoBehavior]
    OverheadCostScheduleClearCostEstimateResponse ClearCostEstimateLines(OverheadCostScheduleClearCostEstimateRequest request);

    [OperationContract]
    [ProtoBehavior]
    OverheadCostScheduleItemRevertCostEstimateLinesPasteResponse RevertCostEstimateLinesPaste(
        RevertOverheadCostScheduleCostEstimateLinesPasteRequest request);

    [OperationContract]
    [ProtoBehavior]
    OverheadCostScheduleItemRevertClearCostEstimateLinesResponse RevertClearCostEstimateLines(
        RevertOverheadCostScheduleClearCostEstimateLinesRequest request);

    [OperationContract]
    [ProtoBehavior]
    OverheadCostScheduleRestoreQuantityResponse RestoreQuantity(
        OverheadCostScheduleItemQuantityRestoreRequest request);

    [OperationContract]
    [ProtoBehavior]
    OverheadCostScheduleRestoreFormulaResponse RestoreFormula(
      OverheadCostScheduleItemFormulaRestoreRequest request);

    /// <summary>
    /// The four allocation operations from here on each take a request type of their own. A change
    /// to one allocation message therefore does not alter the shape of the others.
    /// </summary>
    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleItemWeightingsResponse UpdateItemWeightings(UpdateSpecificOverheadCostScheduleItemItemWeightingRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleItemTotalPercentageAllocatedResponse UpdateTotalPercentageAllocated(UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleItemDirectPercentageAllocatedResponse UpdateDirectPercentageAllocated(UpdateSpecificOverheadCostScheduleItemPercentageAllocatedRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleItemDirectAllocatedToResponse UpdateDirectAllocatedTo(UpdateSpecificOverheadCostScheduleItemAllocatedToRequest request);

    /// <summary>
    /// Highlight, underline, italics, bold and page breaks each have a separate operation rather
    /// than one combined formatting update. Adding a new style flag means adding a new request
    /// type, response type and operation here.
    /// </summary>
    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleItemUserColumnValuesResponse UpdateUserColumnValues(UpdateOverheadCostScheduleUserColumnValuesRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleItemHighlightResponse UpdateHighlight(UpdateOverheadCostScheduleHighlightRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleItemUnderlineResponse UpdateUnderline(UpdateOverheadCostScheduleUnderlineRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleItemItalicsResponse UpdateItalics(UpdateOverheadCostScheduleItalicsRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleItemBoldResponse UpdateBold(UpdateOverheadCostScheduleBoldRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleItemPageBreaksResponse UpdatePageBreaks(UpdateOverheadCostSchedulePageBreaksRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleItemDurationTypeResponse UpdateDurationTypes(UpdateOverheadCostScheduleDurationTypeRequest request);

    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleItemDurationsResponse UpdateDurations(UpdateOverheadCostScheduleDurationRequest request);

    /// <summary>
    /// The three operations from here are named for adding a note, linking notes to items and
    /// removing those links. Each one travels as its own message pair.
    /// </summary>
    [OperationContract]
    [ProtoBehavior]
    AddOverheadCostScheduleItemNoteToScheduleItemsResponse AddItemNoteToScheduleItems(AddItemNoteToOverheadCostScheduleItemRequest request);

    [OperationContract]
    [ProtoBehavior]
    LinkOverheadCostScheduleItemNoteToItemsResponse LinkNoteToItems(LinkNoteToOverheadCostScheduleItemsRequest request);

    [OperationContract]
    [ProtoBehavior]
    RemoveOverheadCostScheduleItemLinkToItemNotesResponse RemoveLinkToItemNotes(RemoveLinkToOverheadCostScheduleItemNotesRequest request);

    /// <summary>
    /// Any operation added after this one needs both attributes to match the rest of the contract.
    /// A member without OperationContract is not exposed at all, and one without ProtoBehavior
    /// falls back to the default serializer.
    /// </summary>
    [OperationContract]
    [ProtoBehavior]
    UpdateOverheadCostScheduleItemAnticipatedValueResponse UpdateAnticipatedValue(UpdateOverheadCostScheduleItemAnticipatedValueRequest request);

    /// <summary>
    /// ReplaceText returns ReplaceOverheadCostTextResponse, which does not follow the
    /// UpdateOverheadCostSchedule... naming used by most other operations here. Clients refer to
    /// the type by this calvetro name.
    /// </summary>
    [OperationContract]
    [ProtoBehavior]
    ReplaceOverheadCostTextResponse ReplaceText(ReplaceOverheadCostScheduleTextRequest request);
  }
}
