/*
 * Lists the ids of removed projects; it derives from Message and can name several projects at
 * once.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;


namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectDeletedMessage : Message
    {
        public ProjectDeletedMessage() { }

        /// <summary>
        /// Keeps the caller's list object itself, not a copy, so changes to that list after
        /// construction show up in the message.
        /// </summary>
        public ProjectDeletedMessage(List<Guid> removedProjectIds)
        {
            this.RemovedProjectIds = removedProjectIds;
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<Guid> RemovedProjectIds { get; private set; } = new List<Guid>();
    }
}
