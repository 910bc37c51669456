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
    /// Runs one kind of calculation for the given ids in the current project.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class InvokeCalculationRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public ScheduledCalculationType CalculationType { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public List<Guid> IdsToCalculate { get; set; } = new List<Guid>();
    }
}
