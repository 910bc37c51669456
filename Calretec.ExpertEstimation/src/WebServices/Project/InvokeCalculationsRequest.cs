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
    /// Runs several calculations in the current project, in the given order.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class InvokeCalculationsRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public List<CalculationDto> Calculations { get; set; } = new List<CalculationDto>();
    }
}
