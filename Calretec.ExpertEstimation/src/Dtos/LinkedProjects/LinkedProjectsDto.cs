using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.LinkedProjects
{
    /// <summary>
    /// This model returns a hash of ids for all linked projects from the given starting source.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class LinkedProjectsDto
    {
        /// <summary>
        /// The ids of all the projects that are linked to one another.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public HashSet<Guid> LinkedProjectIds { get; set; } = new HashSet<Guid>();
    }
}
