/*
 * Lists created folders as folder DTOs; no constructor is declared, so senders fill CreatedFolders
 * after creating the message.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using ProtoBuf;


namespace Calretec.ExpertEstimation.WebServices.Messages
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectFoldersCreatedMessage : Message
    {
        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public List<ProjectFolderDto> CreatedFolders { get; set; } = new List<ProjectFolderDto>();
    }
}
