/*
 * Reports how many project messages exist at each ProjectMessageLevel for one project; the counts
 * arrive through the constructor and are serialized as a map.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.ProjectMessages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectMessagesChangedMessage : ProjectScopedMessage
    {
        public ProjectMessagesChangedMessage() : base(Guid.Empty)
        {
        }

        public ProjectMessagesChangedMessage(Guid projectId, Dictionary<ProjectMessageLevel, int> projectMessageCountByLevel) : base(projectId)
        {
            // Stores the caller's dictionary itself rather than a copy, so passing null replaces
            // the empty default with null.
            this.ProjectMessageCountByLevel = projectMessageCountByLevel;
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<ProjectMessageLevel, int> ProjectMessageCountByLevel { get; set; } = new Dictionary<ProjectMessageLevel, int>();
    }
}
