/*
 * Response that pairs the escalation calculation results with the error and info message lists
 * that override those declared on ResponseBase.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.EscalationAnalysis
{
    [ProtoContract]
    [DataContract]
    public class EscalationScheduleItemAnalysisResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public EscalationScheduleCalculationResultDto EscalationScheduleCalculationResults { get; set; }

        /// <summary>
        /// The message lists use tags 1000 and 1001, away from the payload's tag 1. Keep new
        /// payload tags clear of both.
        /// </summary>
        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
