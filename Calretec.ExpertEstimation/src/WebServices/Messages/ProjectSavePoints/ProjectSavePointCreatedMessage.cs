/*
 * Announces a newly created save point of one project, carrying its ProjectSavePointDto in
 * protobuf tag 1.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.ProjectSavePoints
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectSavePointCreatedMessage : ProjectScopedMessage
    {
        public ProjectSavePointCreatedMessage() : base(Guid.Empty)
        {
        }

        public ProjectSavePointCreatedMessage(Guid projectId, ProjectSavePointDto newProjectSavePoint) : base(projectId)
        {
            this.NewProjectSavePoint = newProjectSavePoint;
        }

        [DataMember]
        [ProtoMember(1)]
        public ProjectSavePointDto NewProjectSavePoint { get; set; }
    }
}
