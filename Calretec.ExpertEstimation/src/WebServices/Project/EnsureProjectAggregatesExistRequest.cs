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
    /// Asks the server to create any aggregate the current project is missing.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class EnsureProjectAggregatesExistRequest : IRequest
    {
    }
}
