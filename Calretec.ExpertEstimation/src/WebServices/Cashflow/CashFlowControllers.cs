/*
 * Declares the message contracts for cash flow scenario operations. The requests cover creating,
 * importing, deleting, reinserting, renaming, redescribing, setting options on, activating and
 * duplicating scenarios, and updating activity dates, predecessors, quantities and fields;
 * responses are declared for a subset of them. Every class carries both ProtoContract and
 * DataContract, so each can travel through protobuf-net or DataContractSerializer. Protobuf tags
 * identify fields on one path, and DataMember names, taken from property names, identify them on
 * the other. Request classes implement IRequest and IRequestResponse and hold only data. The
 * ResponseBase subclasses redeclare ErrorMessages and InfoMessages at tags 1000 and 1001, and most
 * add a payload at tag 1.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Activities;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using UpdateQuantityRequestDto = Calretec.ExpertEstimation.Dtos.Activities.UpdateQuantityRequestDto;

namespace Calretec.ExpertEstimation.WebServices.Cashflow
{
    /// <summary>
    /// Protobuf tags 1 to 10 are the wire identity of these fields. Renumbering or reusing one
    /// breaks compatibility with callers built against the old numbers.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class CreateScenarioRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// DataMember without a Name takes the property name as the element name. Renaming any
        /// property here therefore changes the DataContractSerializer contract, even when its
        /// protobuf tag stays the same.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public string Name { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Description { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public ActivitySource ActivitySource { get; set; }

        /// <summary>
        /// CalendarId is a plain Guid, unlike the nullable fields below. A caller that never sets
        /// it leaves Guid.Empty, which cannot be told apart from an explicit empty id.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public Guid CalendarId { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public CashFlowCalculationMethod CalculationMethod { get; set; }

        /// <summary>
        /// A null StartDate, FinishDate or PeriodLength is distinct from a default value. The
        /// request can leave any of them unset.
        /// </summary>
        [ProtoMember(6)]
        [DataMember]
        public DateTime? StartDate { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public DateTime? FinishDate { get; set; }

        [ProtoMember(8)]
        [DataMember]
        public CashFlowPeriodLength? PeriodLength { get; set; }

        /// <summary>
        /// A null CodeSetId means no code set is given, which is not the same as Guid.Empty.
        /// </summary>
        [ProtoMember(9)]
        [DataMember]
        public Guid? CodeSetId { get; set; }

        /// <summary>
        /// Options has a ProtoMember but no DataMember, so only protobuf-net carries it.
        /// DataContractSerializer skips it, and on that path it arrives null.
        /// </summary>
        [ProtoMember(10)]
        public CashFlowScenarioOptionsDto Options { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class ImportScenarioRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Tags are numbered per class. CalendarId is tag 1 here but tag 4 in
        /// CreateScenarioRequest, so the two messages are not interchangeable on the protobuf wire.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid CalendarId { get; set; }
        /// <summary>
        /// OverwriteList makes protobuf-net replace the initializer's list instead of appending
        /// decoded items to it. Here that changes nothing, because the default list is empty.
        /// </summary>
        [ProtoMember(2, OverwriteList = true)]
        [DataMember]
        public List<ImportActivityRequestDto> ImportActivityRequestDtos { get; set; } = new List<ImportActivityRequestDto>();
    }

    [ProtoContract]
    [DataContract]
    public class DeleteScenariosRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// The list starts empty for objects built with new. DataContractSerializer does not run
        /// initializers, so on that path a message without this element leaves the property null,
        /// and handlers need to allow for that.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<Guid> ScenarioIds { get; set; } = new List<Guid>();
    }

    [ProtoContract]
    [DataContract]
    public class ReInsertScenariosRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Takes CashFlowScenarioDto instances, the same type that DeleteScenariosResponse returns
        /// in ReInsertModels.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<CashFlowScenarioDto> ScenariosToReinsert { get; set; } = new List<CashFlowScenarioDto>();
    }

    [ProtoContract]
    [DataContract]
    public class UpdateScenarioNameRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// ScenarioId and Name are separate fields, so a message can carry one without the other. A
        /// null Name is not written by protobuf-net and arrives as null, not as an empty string.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid ScenarioId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public string Name { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateScenarioDescriptionRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Without OverwriteList, protobuf-net appends decoded items to the list the initializer
        /// created. That list starts empty, so the result holds just the items sent, as with the
        /// other request lists in this file.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateDescriptionRequestDto> UpdateDescriptionRequestDtos { get; set; } = new List<UpdateDescriptionRequestDto>();
    }

    [ProtoContract]
    [DataContract]
    public class UpdateScenarioOptionsRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// This request identifies the scenario by CashFlowId, while the name request uses
        /// ScenarioId; each is tag 1 of its own class.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid CashFlowId { get; set; }

        /// <summary>
        /// Unlike Options on CreateScenarioRequest, this options DTO has a DataMember, so both
        /// serializers carry it on this request.
        /// </summary>
        [ProtoMember(2)]
        [DataMember]
        public CashFlowScenarioOptionsDto CashFlowScenarioOptionsDto { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class UpdateActivityStartAndFinishDatesRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Each entry is one activity's update, so one call can change the dates of many
        /// activities. The property name says Date where its element type says Dates, and the
        /// response repeats this exact property name.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateStartAndFinishDatesRequestDto> UpdateActivityStartAndFinishDateRequestDtos { get; set; } = new List<UpdateStartAndFinishDatesRequestDto>();
    }

    [ProtoContract]
    [DataContract]
    public class UpdateActivityStartDateRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Start-only, finish-only and combined date changes each have their own request class and
        /// element DTO, so a caller picks the class that matches the dates it is changing.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateStartDateRequestDto> UpdateStartDateRequestDtos { get; set; } = new List<UpdateStartDateRequestDto>();
    }

    [ProtoContract]
    [DataContract]
    public class UpdateActivityFinishDateRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateFinishDateRequestDto> UpdateFinishDateRequestDtos { get; set; } = new List<UpdateFinishDateRequestDto>();
    }

    [ProtoContract]
    [DataContract]
    public class UpdateActivityPredecessorsRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdatePredecessorsRequestDto> UpdatePredecessorsRequestDtos { get; set; } = new List<UpdatePredecessorsRequestDto>();
    }

    [ProtoContract]
    [DataContract]
    public class UpdateActivityQuantityRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Here the name resolves through the alias at the top of the file, whereas
        /// UpdateActivityQuantitiesRequest below uses a different element type.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateQuantityRequestDto> UpdateQuantityRequestDtos { get; set; } = new List<UpdateQuantityRequestDto>();
    }
    
    [ProtoContract]
    [DataContract]
    public class UpdateActivityQuantitiesRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// The element type name is plural, UpdateQuantitiesRequestDtos, while each list entry is a
        /// single DTO.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateQuantitiesRequestDtos> UpdateQuantitiesRequestDtos { get; set; } = new List<UpdateQuantitiesRequestDtos>();
    }

    [ProtoContract]
    [DataContract]
    public class UpdateActivitiesRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Every activity field update in one call travels in this single list under tag 1.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateActivityFieldsRequestDto> UpdateActivityFieldsRequestDtos { get; set; } = new List<UpdateActivityFieldsRequestDto>();
    }

    [ProtoContract]
    [DataContract]
    public class SetActiveScenarioRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Both serializers need the parameterless constructor to build the object before filling
        /// Id.
        /// </summary>
        public SetActiveScenarioRequest()
        {
        }

        /// <summary>
        /// This is a convenience for callers. It sets only Id, as the property setter would.
        /// </summary>
        public SetActiveScenarioRequest(Guid id)
        {
            Id = id;
        }

        /// <summary>
        /// An instance made with the parameterless constructor and never assigned keeps Guid.Empty
        /// here.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid Id { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class DuplicateScenarioRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Only the source id travels, and nothing in this request names or describes the copy.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public Guid ScenarioIdToDuplicate { get; set; }
    }

    [ProtoContract]
    [DataContract]
    public class CreateScenarioResponse : ResponseBase
    {
        /// <summary>
        /// The created scenario comes back here. A null value is not written by protobuf-net, so on
        /// that path it also arrives null.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public CashFlowScenarioDto CashFlowScenario { get; set; }

        /// <summary>
        /// Each response overrides both message lists with its own ProtoMember tags. This puts the
        /// tags on the serialized type rather than relying on the base declaration.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        /// <summary>
        /// Tag numbers above 15 need a two-byte key. For 1001 with the length-delimited wire type
        /// the key is 1001 × 8 + 2 = 8010, which takes two varint bytes, against one byte for a
        /// tag-1 field (1 × 8 + 2 = 10).
        /// </summary>
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [ProtoContract]
    [DataContract]
    public class ImportScenarioResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public CashFlowScenarioDto CashFlowScenario { get; set; }

        /// <summary>
        /// These overrides follow CreateScenarioResponse. Keeping the message lists at 1000 and
        /// 1001 leaves tags 2 to 999 free, so a new payload field should take an unused tag below
        /// 1000.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    /// <summary>
    /// Unlike the other responses, this one derives from DeleteResponse and redeclares neither
    /// message list, so tag 1 is the only protobuf field this class itself declares.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class DeleteScenariosResponse : DeleteResponse
    {
        /// <summary>
        /// OverwriteList keeps deserialization from appending to the initializer's list. The
        /// elements are CashFlowScenarioDto, the same type ReInsertScenariosRequest takes, so the
        /// returned models fit that request as they are.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public List<CashFlowScenarioDto> ReInsertModels { get; set; } = new List<CashFlowScenarioDto>();
    }

    [ProtoContract]
    [DataContract]
    public class ReinsertScenariosResponse : ResponseBase
    {
        /// <summary>
        /// Only the ids of the reinserted scenarios come back; the full CashFlowScenarioDto objects
        /// sent in ReInsertScenariosRequest are not echoed.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<Guid> ReinsertedScenarioIds { get; set; } = new List<Guid>();
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [ProtoContract]
    [DataContract]
    public class UpdateScenarioNameResponse : ResponseBase
    {
        /// <summary>
        /// There is no payload field, so a caller learns the outcome only from the two message
        /// lists.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [ProtoContract]
    [DataContract]
    public class UpdateScenarioDescriptionResponse : ResponseBase
    {
        /// <summary>
        /// As with the name response, success or failure shows only in ErrorMessages and
        /// InfoMessages.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [ProtoContract]
    [DataContract]
    public class UpdateScenarioOptionsResponse : ResponseBase
    {
        /// <summary>
        /// Tag 1 is unused in this class, so a payload added later can take it without touching the
        /// message list tags.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [ProtoContract]
    [DataContract]
    public class UpdateStartAndFinishDatesResponse : ResponseBase
    {
        /// <summary>
        /// The response sends back entries of the request DTO type, so callers can match results
        /// against what they submitted.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateStartAndFinishDatesRequestDto> UpdateActivityStartAndFinishDateRequestDtos { get; set; } = new List<UpdateStartAndFinishDatesRequestDto>();
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [ProtoContract]
    [DataContract]
    public class UpdateActivityStartDateResponse : ResponseBase
    {
        /// <summary>
        /// Start-date results come back as UpdateStartDateRequestDto entries, under the same
        /// property name and tag 1 as the request.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateStartDateRequestDto> UpdateStartDateRequestDtos { get; set; } = new List<UpdateStartDateRequestDto>();
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [ProtoContract]
    [DataContract]
    public class UpdateActivityFinishDateResponse : ResponseBase
    {
        /// <summary>
        /// The finish-date response mirrors its request in the same way: same element type, same
        /// property name, tag 1.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateFinishDateRequestDto> UpdateFinishDateRequestDtos { get; set; } = new List<UpdateFinishDateRequestDto>();
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [ProtoContract]
    [DataContract]
    public class UpdateActivityPredecessorsResponse : ResponseBase
    {
        /// <summary>
        /// Predecessor results use the request DTO type too. Changing UpdatePredecessorsRequestDto
        /// therefore changes both the request and this response.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<UpdatePredecessorsRequestDto> UpdatePredecessorsRequestDtos { get; set; } = new List<UpdatePredecessorsRequestDto>();
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }

    [ProtoContract]
    [DataContract]
    public class UpdateActivityQuantityResponse : ResponseBase
    {
        /// <summary>
        /// This element type also resolves through the alias, matching the list in
        /// UpdateActivityQuantityRequest.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateQuantityRequestDto> UpdateQuantityRequestDtos { get; set; } = new List<UpdateQuantityRequestDto>();
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
