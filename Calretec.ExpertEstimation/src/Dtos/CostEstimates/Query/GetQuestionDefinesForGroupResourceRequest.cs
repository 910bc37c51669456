using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CostEstimates.Query
{
    /// <summary>
    /// Asks for the question defines of the cost estimate of a group resource, found by name.
    /// </summary>
    [DataContract]
    [ProtoContract]
    public class GetQuestionDefinesForGroupResourceRequest : IRequest
    {
        [DataMember]
        [ProtoMember(1)]
        public string GroupResourceName { get; set; }
    }
}
