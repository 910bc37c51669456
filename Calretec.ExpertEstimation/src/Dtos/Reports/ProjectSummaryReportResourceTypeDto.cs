/*
 * Carries one resource-type row of a project summary report as a plain data object: direct,
 * overhead, risk and opportunity and pre-margin adjustment totals, alongside the margin
 * percentages and specific margins that go with them. The class has no logic, and both
 * DataContract serialization and protobuf-net read and write it, which is why every member carries
 * both attributes.
 */
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract]
    [ProtoContract]
    public class ProjectSummaryReportResourceTypeDto
    {
        /// <summary>
        /// Each ProtoMember number is the protobuf field tag written on the wire. Renumbering or
        /// reusing a tag makes data written under the old numbering load into the wrong member, so
        /// a new member needs an unused number such as 23.
        /// </summary>
        [DataMember]
        [ProtoMember(1)]
        public ResourceType ResourceType { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string Name { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public decimal? DirectTotal { get; set; } // Note nullable to support committment/legacy tenders ONLY.

        /// <summary>
        /// The with and without resource sell variants are separate nullable values beside the
        /// plain total. Nothing in this class derives one from another, so a consumer must not
        /// assume they agree.
        /// </summary>
        [DataMember]
        [ProtoMember(4)]
        public decimal? DirectTotalWithoutResourceSell { get; set; }

        [DataMember]
        [ProtoMember(5)]
        public decimal? DirectTotalWithResourceSell { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public decimal? OverheadTotal { get; set; } // Note nullable to support committment/legacy tenders ONLY.

        [DataMember]
        [ProtoMember(7)]
        public decimal? OverheadTotalWithoutResourceSell { get; set; }

        [DataMember]
        [ProtoMember(8)]
        public decimal? OverheadTotalWithResourceSell { get; set; }

        [DataMember]
        [ProtoMember(9)]
        public decimal? RiskAndOpportunityTotal { get; set; } // Note nullable to support committment/legacy tenders ONLY.

        [DataMember]
        [ProtoMember(10)]
        public decimal? PremarginAdjustmentTotal { get; set; } // Note nullable to support committment/legacy tenders ONLY.

        [DataMember]
        [ProtoMember(11)]
        public decimal? Subtotal { get; set; }

        [DataMember]
        [ProtoMember(12)]
        public decimal? Total { get; set; } // Note nullable to support committment/legacy tenders ONLY.

        /// <summary>
        /// Unlike the totals, the margin percentages and specific margins are non-nullable, so an
        /// unset value reads as 0 rather than as absent.
        /// </summary>
        [DataMember]
        [ProtoMember(13)]
        public decimal DirectCostMarginPercentage { get; set; }

        [DataMember]
        [ProtoMember(14)]
        public bool DirectCostMarginPercentageAveraged { get; set; }

        [DataMember]
        [ProtoMember(15)]
        public decimal OverheadCostMarginPercentage { get; set; }

        [DataMember]
        [ProtoMember(16)]
        public bool OverheadCostMarginPercentageAveraged { get; set; }

        [DataMember]
        [ProtoMember(17)]
        public decimal RiskOpportunitiesMarginPercentage { get; set; }

        [DataMember]
        [ProtoMember(18)]
        public decimal PremarginAdjustmentsMarginPercentage { get; set; }

        [DataMember]
        [ProtoMember(19)]
        public decimal DirectSpecificMargin { get; set; }

        [DataMember]
        [ProtoMember(20)]
        public decimal OverheadSpecificMargin { get; set; }

        [DataMember]
        [ProtoMember(21)]
        public decimal? TotalWithoutSellRates { get; set; }

        [DataMember]
        [ProtoMember(22)]
        public decimal? TotalWithSellRates { get; set; }
    }
}
