using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Project
{
    /// <summary>
    /// Saves the project properties of the current project. A null section of the properties is left as
    /// it is.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateProjectDetailsRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public ProjectPropertiesDto ProjectProperties { get; set; }
    }
}
