/*
 * Signals that the units-per-day value of one resource in a project changed. It carries only the
 * resource id, not the new value.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class ResourceUnitsPerDayChangedMessage : ProjectScopedMessage
    {
        public ResourceUnitsPerDayChangedMessage()
            : base(Guid.Empty)
        { }

        /// <summary>
        /// Sets the project id and the one resource whose units per day changed.
        /// </summary>
        public ResourceUnitsPerDayChangedMessage(Guid projectId, Guid resourceId)
            : base(projectId)
        {
            ResourceId = resourceId;
        }

        /// <summary>
        /// ResourceId has a public setter, so it can also be assigned after construction.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1)]
        public Guid ResourceId { get; set; }
    }
}
