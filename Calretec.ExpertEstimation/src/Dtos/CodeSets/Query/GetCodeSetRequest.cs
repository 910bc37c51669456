/*
 * Request for the single code set whose id is given in CodeSetId, serialized under tag 1.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CodeSets.Query
{
    [ProtoContract]
    [DataContract]
    public class GetCodeSetRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid CodeSetId { get; set; }
    }
}
