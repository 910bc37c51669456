/*
 * Declares the request and response messages exchanged with the direct cost schedule web service.
 * Requests carry batches of per-item edit DTOs, bare id lists or saved state for undoing an edit.
 * Responses return new item ids, undo data, counts and the error and info message lists. Every
 * class is marked for both protobuf-net and DataContractSerializer, so the same object can go over
 * either format. The classes hold no logic: constructors only fill properties. The numbered
 * ProtoMember tags, not declaration order, define the protobuf wire layout, so each tag must stay
 * stable and must not repeat within a type and its base.
 */
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.CostSchedule;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule
{
    #region [ Update / Edit Requests ]
    /// <summary>
    /// Carries only the ids of the schedule items whose cost estimates are to be cleared.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class DirectCostScheduleClearCostEstimateRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// DataContractSerializer does not run constructors or field initializers when it
        /// deserializes, so with that format a list missing from the payload comes back null. The
        /// empty default here holds for new instances and for protobuf-net, which by default builds
        /// the object through the parameterless constructor.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<Guid> ScheduleItemIds { get; set; } = new List<Guid>();

        /// <summary>
        /// Declaring the list constructor removes C#'s implicit parameterless constructor, so this
        /// explicit one keeps the type constructible with no arguments.
        /// </summary>
        public DirectCostScheduleClearCostEstimateRequest()
        { }

        /// <summary>
        /// Stores the caller's list reference itself, not a copy, so later changes to idsToClear
        /// show in the request. Passing null replaces the empty default with null.
        /// </summary>
        public DirectCostScheduleClearCostEstimateRequest(List<Guid> idsToClear)
        {
            ScheduleItemIds = idsToClear;
        }
    }
    /// <summary>
    /// Undo data for a paste of cost estimate lines. The two maps are independent and both keyed by
    /// Guid. One gives a whole CostEstimateDto to put back, the other an array of line ids to take
    /// out. A key may appear in either map, both or neither.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class RevertDirectCostScheduleCostEstimateLinesPasteRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public Dictionary<Guid, CostEstimateDto> RestoreEstimatePerItem { get; set; } =
            new Dictionary<Guid, CostEstimateDto>();

        [ProtoMember(2)]
        [DataMember]
        public Dictionary<Guid, Guid[]> LineIdsToRemovePerScheduleItem { get; set; } =
            new Dictionary<Guid, Guid[]>();

        public RevertDirectCostScheduleCostEstimateLinesPasteRequest()
        { }
    }
    /// <summary>
    /// Has the same restore map as the paste revert above but no line ids to remove, so only stored
    /// estimates travel back.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class RevertDirectCostScheduleClearCostEstimateLinesRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public Dictionary<Guid, CostEstimateDto> RestoreEstimatePerItem { get; set; } =
            new Dictionary<Guid, CostEstimateDto>();

        public RevertDirectCostScheduleClearCostEstimateLinesRequest()
        { }
    }
    /// <summary>
    /// Its list holds previous-state DTOs, while the update request below holds new-value DTOs.
    /// Both use tag 1, which is allowed because tags only need to be unique within a type.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class RevertDirectCostScheduleProvisionalSumRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<DirectCostScheduleItemProvisionalSumChangingPreviousStateDto> Requests { get; set; } = new List<DirectCostScheduleItemProvisionalSumChangingPreviousStateDto>();

        public RevertDirectCostScheduleProvisionalSumRequest()
        { }
    }
    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleProvisionalSumRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateDirectCostScheduleItemProvisionalSumRequestDto> Requests { get; set; } = new List<UpdateDirectCostScheduleItemProvisionalSumRequestDto>();

        public UpdateDirectCostScheduleProvisionalSumRequest()
        { }
    }
    /// <summary>
    /// UndoableOperationId is declared last but has tag 1, and RevertItemTypes has tag 2.
    /// protobuf-net orders fields by tag, so moving the properties changes nothing, but renumbering
    /// them breaks payloads already written.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class RestoreDirectCostScheduleItemTypesRequest : IRequest, IRequestResponse
    {
        [ProtoMember(2)]
        [DataMember]
        public Dictionary<System.Guid, RevertDirectCostScheduleItemTypeDto> RevertItemTypes { get; set; } = new Dictionary<System.Guid, RevertDirectCostScheduleItemTypeDto>();

        public RestoreDirectCostScheduleItemTypesRequest()
        { }

        /// <summary>
        /// Stores the dictionary as passed, so passing null leaves RevertItemTypes null rather than
        /// empty.
        /// </summary>
        public RestoreDirectCostScheduleItemTypesRequest(Guid undoableOperationId, Dictionary<Guid, RevertDirectCostScheduleItemTypeDto> reInsertModels)
        {
            UndoableOperationId = undoableOperationId;
            RevertItemTypes = reInsertModels;
        }

        [ProtoMember(1)]
        [DataMember]
        public Guid UndoableOperationId { get; set; }
    }
    /// <summary>
    /// Like the other Update request wrappers that follow, it holds one list of per-item DTOs under
    /// tag 1, so one call can change many schedule items.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleNominationsRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateDirectCostScheduleItemNominationRequestDto> Requests { get; set; } = new List<UpdateDirectCostScheduleItemNominationRequestDto>();

        public UpdateDirectCostScheduleNominationsRequest()
        { }
    }
    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleMatrixItemIdentifiersRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateDirectCostScheduleItemMatrixItemIdentifierRequestDto> Requests { get; set; } = new List<UpdateDirectCostScheduleItemMatrixItemIdentifierRequestDto>();

        public UpdateDirectCostScheduleMatrixItemIdentifiersRequest()
        { }
    }
    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleIsHiddenRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateDirectCostScheduleItemIsHiddenRequestDto> Requests { get; set; } = new List<UpdateDirectCostScheduleItemIsHiddenRequestDto>();

        public UpdateDirectCostScheduleIsHiddenRequest()
        { }
    }
    /// <summary>
    /// Unlike its neighbours, its list element type has no DirectCostSchedule prefix.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleItemRepresentsRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateCostScheduleItemRepresentsRequestDto> Requests { get; set; } = new List<UpdateCostScheduleItemRepresentsRequestDto>();

        public UpdateDirectCostScheduleItemRepresentsRequest()
        { }
    }
    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleHighlightRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateDirectCostScheduleItemHighlightRequestDto> Requests { get; set; } = new List<UpdateDirectCostScheduleItemHighlightRequestDto>();

        public UpdateDirectCostScheduleHighlightRequest()
        { }
    }
    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleUserColumnValuesRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateDirectCostScheduleItemUserColumnValueRequestDto> Requests { get; set; } = new List<UpdateDirectCostScheduleItemUserColumnValueRequestDto>();

        public UpdateDirectCostScheduleUserColumnValuesRequest()
        { }
    }
    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleUnderlineRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateDirectCostScheduleItemUnderlineRequestDto> Requests { get; set; } = new List<UpdateDirectCostScheduleItemUnderlineRequestDto>();

        public UpdateDirectCostScheduleUnderlineRequest()
        { }
    }
    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleItalicsRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateDirectCostScheduleItemItalicsRequestDto> Requests { get; set; } = new List<UpdateDirectCostScheduleItemItalicsRequestDto>();

        public UpdateDirectCostScheduleItalicsRequest()
        { }
    }
    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleBoldRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateDirectCostScheduleItemBoldRequestDto> Requests { get; set; } = new List<UpdateDirectCostScheduleItemBoldRequestDto>();

        public UpdateDirectCostScheduleBoldRequest()
        { }
    }
    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostSchedulePageBreaksRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateDirectCostScheduleItemPageBreakRequestDto> Requests { get; set; } = new List<UpdateDirectCostScheduleItemPageBreakRequestDto>();

        public UpdateDirectCostSchedulePageBreaksRequest()
        { }
    }
    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleDurationTypeRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateDirectCostScheduleItemDurationTypeRequestDto> Requests { get; set; } = new List<UpdateDirectCostScheduleItemDurationTypeRequestDto>();

        public UpdateDirectCostScheduleDurationTypeRequest()
        { }
    }
    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleDurationRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateDirectCostScheduleItemDurationRequestDto> Requests { get; set; } = new List<UpdateDirectCostScheduleItemDurationRequestDto>();

        public UpdateDirectCostScheduleDurationRequest()
        { }
    }
    /// <summary>
    /// Holds item ids only; no note text is part of this request.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class AddItemNoteToDirectCostScheduleItemRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<Guid> ScheduleItemIds { get; set; } = new List<Guid>();

        public AddItemNoteToDirectCostScheduleItemRequest()
        { }
    }
    /// <summary>
    /// Pairs a single NoteId with many schedule item ids, whereas the removal request below carries
    /// a list of note ids.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class LinkNoteToDirectCostScheduleItemsRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid NoteId { get; set; }
        [ProtoMember(2)]
        [DataMember]
        public List<Guid> ScheduleItemIds { get; set; } = new List<Guid>();

        public LinkNoteToDirectCostScheduleItemsRequest()
        { }
    }
    /// <summary>
    /// ItemNoteIds and ScheduleItemIds are two separate lists, and nothing here enforces a pairing
    /// by index or equal lengths.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class RemoveLinkToDirectCostScheduleItemNotesRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<Guid> ItemNoteIds { get; set; } = new List<Guid>();

        [ProtoMember(2)]
        [DataMember]
        public List<Guid> ScheduleItemIds { get; set; } = new List<Guid>();

        public RemoveLinkToDirectCostScheduleItemNotesRequest()
        { }
    }
    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleItemAnticipatedValueRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateDirectCostScheduleItemAnticipatedValueRequestDto> Requests { get; set; } = new List<UpdateDirectCostScheduleItemAnticipatedValueRequestDto>();

        public UpdateDirectCostScheduleItemAnticipatedValueRequest()
        { }
    }
    /// <summary>
    /// Sends a text replace as a list of per-item field update DTOs rather than as a search and
    /// replacement string.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class ReplaceDirectCostScheduleTextRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateDirectCostScheduleItemFieldsDto> Requests { get; set; } = new List<UpdateDirectCostScheduleItemFieldsDto>();

        public ReplaceDirectCostScheduleTextRequest()
        { }
    }
    #endregion
    #region [ Response types ]

    /// <summary>
    /// ErrorMessages and InfoMessages are overridden to give them protobuf tags 1000 and 1001 and
    /// empty-list defaults. The low tags stay free for payload members such as NewItemIds at tag 1.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class AddDirectScheduleItemsResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public List<Guid> NewItemIds { get; set; } = new List<Guid>();

        [ProtoMember(1000)]
        [DataMember]
        public override List<Dtos.ResponseMessage> ErrorMessages { get; set; }
            = new List<Dtos.ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<Dtos.ResponseMessage> InfoMessages { get; set; }
            = new List<Dtos.ResponseMessage>();
    }
    /// <summary>
    /// Has the same members and tags as AddDirectScheduleItemsResponse but is a separate type, so
    /// either contract can gain members without touching the other.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class InsertBlankDirectScheduleItemsResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public List<Guid> NewItemIds { get; set; } = new List<Guid>();

        [ProtoMember(1000)]
        [DataMember]
        public override List<Dtos.ResponseMessage> ErrorMessages { get; set; }
            = new List<Dtos.ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<Dtos.ResponseMessage> InfoMessages { get; set; }
            = new List<Dtos.ResponseMessage>();
    }
    /// <summary>
    /// Tags 1 and 2 must not clash with any tag the DeleteResponse base declares.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class RemoveDirectScheduleItemsResponse : DeleteResponse
    {
        /// <summary>
        /// With OverwriteList, protobuf-net replaces the list on deserialization instead of adding
        /// decoded entries to the list the initializer already created.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public List<DirectCostScheduleItemReInsertModel> ReInsertModels { get; set; } = new List<DirectCostScheduleItemReInsertModel>();

        [ProtoMember(2, OverwriteList = true)]
        [DataMember]
        public List<FormulaReinsertModel> UpdatedFormulas { get; set; } = new List<FormulaReinsertModel>();
    }
    /// <summary>
    /// ProtoInclude tag 1 makes protobuf-net write a DirectCostScheduleSpecialPasteResponse as this
    /// type plus a subtype field numbered 1, so the concrete type survives the round trip. This
    /// type's own members use tags 500 to 503, 1000 and 1001, so no member here may take tag 1.
    /// </summary>
    [ProtoContract]
    [DataContract]
    [ProtoInclude(1, typeof(DirectCostScheduleSpecialPasteResponse))]
    public class DirectCostScheduleItemPasteResponse : ResponseBase, ICostScheduleItemPasteResponse
    {
        public DirectCostScheduleItemPasteResponse()
        { }
        /// <summary>
        /// Stores both lists as passed, so a null argument leaves that property null.
        /// </summary>
        public DirectCostScheduleItemPasteResponse(List<Guid> insertedItems, List<string> ignoredDataMessages, Guid undoableOperationId)
        {
            InsertedItems = insertedItems;
            IgnoredDataMessages = ignoredDataMessages;
            UndoableOperationId = undoableOperationId;
        }
        /// <summary>
        /// Runs the three-argument constructor first and then adds the code set paste context. The
        /// other constructors leave CodeSetsPasteContext null.
        /// </summary>
        public DirectCostScheduleItemPasteResponse(List<Guid> insertedItems, List<string> ignoredDataMessages, CodeSetsPasteContext codeSetsPasteContext, Guid undoableOperationId)
            : this(insertedItems, ignoredDataMessages, undoableOperationId)
        {
            CodeSetsPasteContext = codeSetsPasteContext;
        }

        /// <summary>
        /// With the private setter, code outside the class fills InsertedItems only through the
        /// constructors.
        /// </summary>
        [ProtoMember(500)]
        [DataMember]
        public List<Guid> InsertedItems { get; private set; } = new List<Guid>();

        [ProtoMember(501)]
        [DataMember]
        public List<string> IgnoredDataMessages { get; set; } = new List<string>();

        [ProtoMember(502)]
        [DataMember]
        public System.Guid UndoableOperationId { get; set; }

        [ProtoMember(503)]
        [DataMember]
        public CodeSetsPasteContext CodeSetsPasteContext { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<Dtos.ResponseMessage> ErrorMessages { get; set; }
            = new List<Dtos.ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<Dtos.ResponseMessage> InfoMessages { get; set; }
            = new List<Dtos.ResponseMessage>();
    }

    /// <summary>
    /// Adds no members and exists only as the subtype named by the ProtoInclude on its base. It has
    /// no constructor taking a CodeSetsPasteContext, so that property stays null unless set after
    /// construction.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class DirectCostScheduleSpecialPasteResponse : DirectCostScheduleItemPasteResponse
    {
        public DirectCostScheduleSpecialPasteResponse()
        { }
        public DirectCostScheduleSpecialPasteResponse(List<Guid> insertedItems, List<string> ignoredDataMessages, Guid undoableOperationId)
            : base(insertedItems, ignoredDataMessages, undoableOperationId)
        { }
    }

    /// <summary>
    /// Neither constructor sets WillLeaveOrphanChildItems, so it is false until assigned.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class DirectCostScheduleMoveResponse : ResponseBase
    {
        public DirectCostScheduleMoveResponse()
        { }

        /// <summary>
        /// Stores the given dictionary itself, replacing the empty default, so null here leaves
        /// ItemProperties null.
        /// </summary>
        public DirectCostScheduleMoveResponse(Dictionary<Guid, RevertMoveItemDetailsDto> itemProperties)
        {
            ItemProperties = itemProperties;
        }

        [ProtoMember(1)]
        [DataMember]
        public Dictionary<Guid, RevertMoveItemDetailsDto> ItemProperties { get; set; } = new Dictionary<Guid, RevertMoveItemDetailsDto>();

        [ProtoMember(2)]
        [DataMember]
        public bool WillLeaveOrphanChildItems { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<Dtos.ResponseMessage> ErrorMessages { get; set; }
            = new List<Dtos.ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<Dtos.ResponseMessage> InfoMessages { get; set; }
            = new List<Dtos.ResponseMessage>();
    }

    /// <summary>
    /// Carries counts and a flag. RemovedLines and RemovedParentLines start at 0 and
    /// IncompatibleLineNumbers starts as an empty list, so a response that removed nothing needs no
    /// extra setup.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class DirectCostScheduleRevertMoveResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public List<int> IncompatibleLineNumbers { get; set; } = new List<int>();

        [ProtoMember(2)]
        [DataMember]
        public int RemovedLines { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public int RemovedParentLines { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public bool WillLeaveOrphanChildItems { get; set; }

        [ProtoMember(1000)]
        [DataMember]
        public override List<Dtos.ResponseMessage> ErrorMessages { get; set; }
            = new List<Dtos.ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<Dtos.ResponseMessage> InfoMessages { get; set; }
            = new List<Dtos.ResponseMessage>();
    }
    /// <summary>
    /// Only overrides FailedUpdatedItems to give it tag 1000. It has no initializer, so unlike the
    /// message lists in the other responses it is null after construction until assigned.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleItemNumberResponse : SaveWithIdsThatFailedResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }
    }
    /// <summary>
    /// Same contract as the item number response above: FailedUpdatedItems at tag 1000, with no
    /// initializer.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleDescriptionResponse : SaveWithIdsThatFailedResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }
    }
    /// <summary>
    /// Same contract again: a failure map keyed by Guid at tag 1000 that starts as null.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateDirectCostScheduleEstimatedQuantitiesResponse : SaveWithIdsThatFailedResponseBase
    {
        [ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }
    }
    #endregion
}
