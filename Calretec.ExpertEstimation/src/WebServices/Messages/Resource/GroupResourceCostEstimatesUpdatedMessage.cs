
/*
 * Announces which group resources of a project had their cost estimates updated, carrying only
 * their Guids.
 */
using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoContract]
    public sealed class GroupResourceCostEstimatesUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// A HashSet, so each id appears at most once however often it was added, and insertion
        /// order is not kept.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public HashSet<Guid> UpdatedGroupResourceIds { get; set; } = new HashSet<Guid>();

        public GroupResourceCostEstimatesUpdatedMessage()
            : base(Guid.Empty)
        { }

        public GroupResourceCostEstimatesUpdatedMessage(Guid projectId, HashSet<Guid> updatedGroupResourceIds)
            : base(projectId)
        {
            UpdatedGroupResourceIds = updatedGroupResourceIds;
        }
    }
}
