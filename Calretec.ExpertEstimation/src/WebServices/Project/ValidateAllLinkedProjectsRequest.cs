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
    /// Checks all the projects linked to the current project.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class ValidateAllLinkedProjectsRequest : IRequest
    {
    }
}
