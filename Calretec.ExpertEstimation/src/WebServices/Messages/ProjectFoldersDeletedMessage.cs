/*
 * Lists the ids of deleted project folders, and is marked for both DataContractSerializer and
 * protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectFoldersDeletedMessage : Message
    {
        public ProjectFoldersDeletedMessage() { }

        /// <summary>
        /// Stores the given list reference, not a copy; passing null replaces the initialized empty
        /// list with null.
        /// </summary>
        public ProjectFoldersDeletedMessage(List<Guid> deletedProjectFolderIds)
        {
            this.DeletedProjectFolderIds = deletedProjectFolderIds;
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<Guid> DeletedProjectFolderIds { get; set; } = new List<Guid>();
    }
}
