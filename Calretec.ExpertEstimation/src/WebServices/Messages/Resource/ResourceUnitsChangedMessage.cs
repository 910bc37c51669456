/*
 * Reports changed unit text for resources of a project, mapping each resource id to its new unit
 * string.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class ResourceUnitsChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Values are plain strings; an empty dictionary means no resource changed.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, string> ResourceUnitByResourceId { get; set; } = new Dictionary<Guid, string>();

        public ResourceUnitsChangedMessage() : base(Guid.Empty)
        {
        }
        /// <summary>
        /// Sets only the project id; callers add entries to ResourceUnitByResourceId afterwards.
        /// </summary>
        public ResourceUnitsChangedMessage(Guid projectId) : base(projectId)
        {
        }
    }
}
