/*
 * Holds two DTOs: a request listing project ids and a result mapping each project id to a list of
 * strings. Both collections start empty. A dictionary key can appear only once, so each project
 * gets a single string list.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectConsistencyChecks
{
    [DataContract]
    [ProtoContract]
    public class ProjectConsistencyCheckRequestDto
    {
        [DataMember]
        [ProtoMember(1)]
        public List<Guid> ProjectIds { get; set; } = new List<Guid>();
    }

    [DataContract]
    [ProtoContract]
    public class ProjectConsistencyCheckResultDto
    {
        [DataMember]
        [ProtoMember(1)]
        public Dictionary<Guid, List<string>> Results { get; set; } = new Dictionary<Guid, List<string>>();
    }
}
