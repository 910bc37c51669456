/*
 * Reports the archived flag for any number of projects, keyed by project id, so each project
 * appears at most once per message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectIsArchivedChangedMessage : Message
    {
        public ProjectIsArchivedChangedMessage() { }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, bool> IsArchivedByProjectId { get; set; } = new Dictionary<Guid, bool>();
    }
}
