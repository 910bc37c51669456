/*
 * Query message carrying a list of project ids; the list starts empty rather than null, so callers
 * can add ids without a null check.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Projects.Query
{
    [DataContract]
    [ProtoContract]
    public class GetProjectHaveDependantsRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public List<Guid> ProjectIds { get; set; } = new List<Guid>();

    }
}
