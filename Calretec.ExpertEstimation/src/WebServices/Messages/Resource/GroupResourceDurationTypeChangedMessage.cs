/*
 * Carries new duration period lengths for several resources of a project, keyed by resource id, so
 * a single message covers a group change.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoBuf.ProtoContract]
    public sealed class GroupResourceDurationTypeChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Keys are resource ids and values their new DurationPeriodLength. OverwriteList replaces
        /// the initial empty dictionary when deserializing.
        /// </summary>
        [DataMember, ProtoBuf.ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, DurationPeriodLength> ResourceDurationTypes { get; set; } = new Dictionary<Guid, DurationPeriodLength>();

        public GroupResourceDurationTypeChangedMessage() : base(Guid.Empty)
        {
        }

        /// <summary>
        /// Keeps the caller's dictionary by reference; passing null replaces the empty default with
        /// null.
        /// </summary>
        public GroupResourceDurationTypeChangedMessage(Guid projectId, Dictionary<Guid, DurationPeriodLength> resourceDurationTypes)
            : base(projectId)
        {
            ResourceDurationTypes = resourceDurationTypes;
        }
    }
}
