/*
 * Tells clients of a project whether it still has any spread groups after they were updated. Only
 * the yes/no flag travels, not the groups themselves.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [ProtoContract]
    [DataContract]
    public sealed class SpreadGroupsUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Parameterless form for serializers; it passes Guid.Empty as the project id.
        /// </summary>
        public SpreadGroupsUpdatedMessage() : base(Guid.Empty)
        {
            ;
        }

        public SpreadGroupsUpdatedMessage(Guid projectId, bool hasSpreadGroups) : base(projectId)
        {
            HasSpreadGroups = hasSpreadGroups;
        }

        [DataMember]
        [ProtoMember(1)]
        public bool HasSpreadGroups { get; set; }
    }
}
