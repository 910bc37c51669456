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
    /// Calculates the resources of another project, as used from the current one.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class CalculateExternalProjectResourcesRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public Guid ExternalProjectId { get; set; }
    }
}
