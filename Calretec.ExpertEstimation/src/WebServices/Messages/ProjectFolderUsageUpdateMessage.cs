/*
 * Maps each project id to the folder id it now belongs to, for any number of projects in one
 * message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectFolderUsageUpdateMessage : Message
    {
        public ProjectFolderUsageUpdateMessage() { }

        /// <summary>
        /// Uses the caller's dictionary instance directly; since keys are unique, each project id
        /// maps to exactly one folder id.
        /// </summary>
        public ProjectFolderUsageUpdateMessage(Dictionary<Guid, Guid> projectFolderIdByProjectId)
        {
            this.ProjectFolderIdByProjectId = projectFolderIdByProjectId;
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, Guid> ProjectFolderIdByProjectId { get; set; } = new Dictionary<Guid, Guid>();
    }
}
