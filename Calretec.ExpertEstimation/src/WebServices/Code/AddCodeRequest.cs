/*
 * Request carrying a parent id and a code set id under protobuf tags 1 and 2, serialisable by both
 * protobuf-net and DataContractSerializer.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Code
{ 
    [ProtoContract]
    [DataContract]
    public class AddCodeRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ParentId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public Guid CodeSetId { get; set; }
    }
}
