/*
 * Holds one currency's row in a currency summary: its code and name, conversion factors in both
 * directions, and optional totals.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class CurrencyReportDto
    {
        [DataMember]
        [ProtoMember(1)]
        public string CurrencyCode { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string CurrencyName { get; set; }

        /// <summary>
        /// Both factors are stored as given; nothing here keeps one the reciprocal of the other.
        /// </summary>
        [DataMember]
        [ProtoMember(3)]
        public decimal BaseToCurrencyFactor { get; set; }

        [DataMember]
        [ProtoMember(4)]
        public decimal CurrencyToBaseFactor { get; set; }

        /// <summary>
        /// Null means no total was supplied, which is distinct from a zero total.
        /// </summary>
        [DataMember]
        [ProtoMember(5)]
        public decimal? TotalValue { get; set; } = null;

        [DataMember]
        [ProtoMember(6)]
        public decimal? TotalBaseValue { get; set; } = null;

        [DataMember]
        [ProtoMember(7)]
        public decimal? RateAdjustmentTotal { get; set; }
    }
}
