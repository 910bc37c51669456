/*
 * Lists folders whose details changed, as folder DTOs; senders fill UpdatedFolders after using the
 * implicit constructor.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using ProtoBuf;


namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectFoldersUpdatedMessage : Message
    {
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<ProjectFolderDto> UpdatedFolders { get; set; } = new List<ProjectFolderDto>();
    }
}
