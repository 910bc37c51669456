/*
 * Request naming one project and a list of code-set ids; the list starts empty, and since it is a
 * List rather than a set, nothing removes repeated ids.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CodeSets.Query
{
    [ProtoContract]
    [DataContract]
    public class GetCodeSetsRequestInternalDto : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ProjectId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public List<Guid> CodeSetIds { get; set; } = new List<Guid>();
    }
}
