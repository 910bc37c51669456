/*
 * Abstract base holding Id and CodeSetId for the five update subtypes. ProtoInclude lets
 * protobuf-net record and rebuild the concrete subtype.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Code
{
    /// <summary>
    /// Each subtype's fields travel in a nested message under its include number, which is why
    /// every subtype can reuse tag 1. A new subtype needs an unused include number.
    /// </summary>
    [ProtoContract]
    [ProtoInclude(10001, typeof(UpdateCodeDescriptionRequestDto))]
    [ProtoInclude(10002, typeof(UpdateCodeNameRequestDto))]
    [ProtoInclude(10003, typeof(UpdateCodeUnitRequestDto))]
    [ProtoInclude(10004, typeof(UpdateCodeQuantityRequestDto))]
    [ProtoInclude(10005, typeof(UpdateCodeLookupValueRequestDto))]
    [DataContract]
    public abstract class UpdateCodeRequest : IUpdateCodeRequest
    {
        [ProtoMember(1000)]
        [DataMember]
        public Guid Id { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid CodeSetId { get; set; }
    }
}
