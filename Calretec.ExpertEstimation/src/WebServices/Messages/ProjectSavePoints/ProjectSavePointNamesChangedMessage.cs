/*
 * Reports renamed save points of one project as a map from save point id to its updated
 * ProjectSavePointDto.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Messages.ProjectSavePoints
{
    [DataContract]
    [ProtoContract]
    public sealed class ProjectSavePointNamesChangedMessage : ProjectScopedMessage
    {
        public ProjectSavePointNamesChangedMessage() : base(Guid.Empty)
        {
        }

        public ProjectSavePointNamesChangedMessage(Guid projectId, Dictionary<Guid,ProjectSavePointDto> projectSavePointsById) : base(projectId)
        {
            this.ProjectSavePointsById = projectSavePointsById;
        }

        [DataMember]
        [ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, ProjectSavePointDto> ProjectSavePointsById { get; set; } = new Dictionary<Guid, ProjectSavePointDto>();
    }
}
