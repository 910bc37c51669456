/*
 * Request naming a code set under tag 1 and listing Guid ids under tag 2. It carries bare ids
 * rather than CodeDto objects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.Code
{ 
    [ProtoContract]
    [DataContract]
    public class RemoveCodesRequest : IRequest
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid CodeSetId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public List<Guid> CodesToRemove { get; set; } = new List<Guid>();
    }
}
