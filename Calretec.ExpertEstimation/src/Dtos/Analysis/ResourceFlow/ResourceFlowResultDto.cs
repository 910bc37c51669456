/*
 * Holds one day's resource flow figures for a resource: the day number and period end date, the
 * units for that day, the cumulative units and the factored units.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.Analysis.ResourceFlow
{
    [ProtoContract]
    [DataContract]
    public class ResourceFlowResultDto : IDailyResultDto
    {
        [ProtoMember(1)]
        [DataMember]
        public Guid ResourceId { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public int DayNumber { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public DateTime PeriodEndDate { get; set; }

        /// <summary>
        /// The unit figures are decimals, so they are kept exact and do not pick up binary
        /// floating-point rounding.
        /// </summary>
        [ProtoMember(4)]
        [DataMember]
        public decimal ResourceUnits { get; set; }

        [ProtoMember(5)]
        [DataMember]
        public decimal CumulativeResourceUnits { get; set; }

        [ProtoMember(6)]
        [DataMember]
        public decimal FactoredUnits { get; set; }
    }
}
