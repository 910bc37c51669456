/*
 * Requests that add, remove, insert and update unit-per-unit entries, with separate update
 * requests for just the multiplier or just the comment. The add request and the three update
 * requests each wrap one DTO that stays null until the caller sets it, while the remove and insert
 * requests carry lists that start empty.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace Calretec.ExpertEstimation.WebServices.Resource
{
    [DataContract]
    [ProtoContract]
    public class AddResourceUnitPerUnitRequest : IRequest
    {
        /// <summary>
        /// The DTO is explicitly null, so a request built without setting it carries no payload,
        /// and protobuf-net writes nothing for a null member.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public AddResourceUnitsPerUnitRequestDto Request { get; set; } = null;
    }

    [DataContract]
    [ProtoContract]
    public class RemoveResourceUnitPerUnitRequest : IRequest
    {
        /// <summary>
        /// The list starts empty, so callers can add entries directly without creating it.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public List<RemoveResourceUnitPerUnitRequestDto> Requests { get; set; } = new List<RemoveResourceUnitPerUnitRequestDto>();
    }

    [DataContract]
    [ProtoContract]
    public class InsertResourceUnitPerUnitRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public List<InsertResourceUnitPerUnitRequestDto> Requests { get; set; } = new List<InsertResourceUnitPerUnitRequestDto>();
    }

    [DataContract]
    [ProtoContract]
    public class UpdateResourceUnitPerUnitRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public UpdateUnitPerUnitRequestDto Request { get; set; } = null;
    }

    [DataContract]
    [ProtoContract]
    public class UpdateResourceUnitPerUnitMultiplierRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public UpdateUnitPerUnitMultiplierRequestDto Request { get; set; } = null;
    }

    [DataContract]
    [ProtoContract]
    public class UpdateResourceUnitPerUnitCommentRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public UpdateUnitPerUnitCommentRequestDto Request { get; set; } = null;
    }
}
