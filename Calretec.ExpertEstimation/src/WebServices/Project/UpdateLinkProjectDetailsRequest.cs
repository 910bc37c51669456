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
    /// Adds or replaces the linked projects of the current project, with the access payload of each.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class UpdateLinkProjectDetailsRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public LinkProjectDetailsDto LinkProjectDetails { get; set; }
    }
}
