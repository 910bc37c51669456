/*
 * Lists the ids of spread groups deleted from a project, as a project-scoped message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [ProtoContract]
    [DataContract]
    public sealed class SpreadGroupsDeletedMessage : ProjectScopedMessage
    {
        public SpreadGroupsDeletedMessage() : base(Guid.Empty)
        {
            ;
        }

        public SpreadGroupsDeletedMessage(Guid projectId, Guid[] spreadGroupIds) : base(projectId)
        {
            // ToList copies the array into a new list, so later edits to the caller's array do not
            // show here. A null array throws ArgumentNullException.
            SpreadGroupIds = spreadGroupIds.ToList();
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<Guid> SpreadGroupIds { get; set; } = new List<Guid>();
    }
}
