/*
 * Holds the settings for a spread calculation: sell-rate rounding, a misclose threshold, rounding
 * brackets, a version counter, a calculation type and six allocation flags. It has no logic. It is
 * a contract for both protobuf-net, keyed by tags 1 to 13, and DataContractSerializer.
 */
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SpreadAnalysis
{
    [ProtoContract]
    [DataContract]
    public class SpreadOptionsDto
    {
        /// <summary>
        /// A constructor body runs after property initializers, so this empty Collection replaces
        /// the List from the initializer. Either way, RoundingBrackets starts empty and non-null.
        /// </summary>
        public SpreadOptionsDto()
        {
            RoundingBrackets = new System.Collections.ObjectModel.Collection<SpreadRoundingBracketDto>();
        }

        [ProtoMember(1)]
        [DataMember]
        public bool AlwaysRoundupSellRates { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public int SellTotalRoundToDecimalPlaces { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public decimal MiscloseThreshold { get; set; }

        [ProtoMember(4)]
        [DataMember]
        public ICollection<SpreadRoundingBracketDto> RoundingBrackets { get; set; } = new List<SpreadRoundingBracketDto>();

        /// <summary>
        /// Used to force recalculation if any calculation related properties are updated
        /// </summary>
        [ProtoMember(5)]
        [DataMember]
        public int Version { get; set; }

        /// <summary>
        /// From here on, each flag names one spread stage, matching the item result's spread
        /// dictionaries: hidden, overhead, risk and opportunity, pre margin, margin and post
        /// margin.
        /// </summary>
        [ProtoMember(6)]
        [DataMember]
        public bool AllocationsReceiveNormalSpread { get; set; }

        [ProtoMember(7)]
        [DataMember]
        public bool AllocationsBeforeHiddenSpread { get; set; }

        [ProtoMember(8)]
        [DataMember]
        public bool AllocationsBeforeOverheadSpread { get; set; }

        [ProtoMember(9)]
        [DataMember]
        public bool AllocationsBeforeRiskAndOpportunitySpread { get; set; }

        [ProtoMember(10)]
        [DataMember]
        public bool AllocationsBeforePreMarginSpread { get; set; }

        [ProtoMember(11)]
        [DataMember]
        public bool AllocationsBeforeMarginSpread { get; set; }

        [ProtoMember(12)]
        [DataMember]
        public bool AllocationsBeforePostMarginSpread { get; set; }

        [ProtoMember(13)]
        [DataMember]
        public SpreadCalculationType SpreadCalculationType { get; set; }
    }
}
