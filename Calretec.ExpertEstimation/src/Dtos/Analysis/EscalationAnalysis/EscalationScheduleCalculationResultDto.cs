/*
 * Groups escalation item results into a direct-cost list and an overhead-cost list, both starting
 * empty, together with a flag about whether an escalation calculation has been performed.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Analysis.EscalationAnalysis
{
    [ProtoContract]
    [DataContract]
    public class EscalationScheduleCalculationResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public List<EscalationScheduleCalculationItemResultDto> DirectCostScheduleItems { get; set; } = new List<EscalationScheduleCalculationItemResultDto>();

        [ProtoMember(2)]
        [DataMember]
        public List<EscalationScheduleCalculationItemResultDto> OverheadCostScheduleItems { get; set; } = new List<EscalationScheduleCalculationItemResultDto>();

        /// <summary>
        /// This flag travels separately from the lists, so two empty lists alone do not show
        /// whether a calculation was performed.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public bool HasEscalationCalculationBeenPerformed { get; set; }
    }
}
