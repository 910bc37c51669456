
/*
 * Carries changed durations of group resources for one project as a map from Guid to nullable
 * decimal.
 */
using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoContract]
    public sealed class GroupResourceDurationChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Each value is decimal?, so a resource's duration may be sent as null; each resource Guid
        /// can appear only once as a key.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, decimal?> ResourceDurations { get; set; } = new Dictionary<Guid, decimal?>();

        public GroupResourceDurationChangedMessage()
            : base(Guid.Empty)
        { }

        public GroupResourceDurationChangedMessage(Guid projectId, Dictionary<Guid, decimal?> resourceDurations)
            : base(projectId)
        {
            ResourceDurations = resourceDurations;
        }
    }
}
