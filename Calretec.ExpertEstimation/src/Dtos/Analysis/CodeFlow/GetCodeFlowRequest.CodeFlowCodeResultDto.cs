/*
 * One row of code flow output. It is keyed by code, schedule item and period (number and end date)
 * and carries four decimal amounts. It is plain data with no behaviour.
 */
using ProtoBuf;

using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Analysis.CodeFlow
{
    [ProtoContract]
    [DataContract]
    public class CodeFlowCodeResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid CodeId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public DateTime PeriodEndDate { get; set; }

        /// <summary>
        /// Period number and end date are sent separately, and nothing here checks that they agree.
        /// </summary>
        [ProtoMember(3)]
        [DataMember]
        public int PeriodNumber { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public Guid ScheduleItemId { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public decimal Income { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public decimal ClaimIncome { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public decimal ResourceValue { get; set; }

        [ProtoMember(8)]
        [DataMember]
        public decimal CostResourceValue { get; set; }
    }
}
