/*
 * The clipboard form of spread rounding and sell-rate options, serialized by protobuf-net. The
 * rounding brackets are held as a nested list.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    public class SpreadOptionsClipboardModel : IAmAClipboardModel
    {
        public SpreadOptionsClipboardModel()
        {
            // Starts empty, so a model with no brackets still has a collection to iterate.
            RoundingBrackets = new List<SpreadRoundingBracketClipboardModel>();
        }

        [ProtoMember(1)]
        public bool AlwaysRoundupSellRates { get; set; }
        [ProtoMember(2)]
        public int SellTotalRoundToDecimalPlaces { get; set; }
        [ProtoMember(3)]
        public List<SpreadRoundingBracketClipboardModel> RoundingBrackets { get; set; }
        /// <summary>
        /// Declared virtual, so a subclass may override it, and protobuf-net still maps it to field
        /// 4.
        /// </summary>
        [ProtoMember(4)]
        public virtual CalculateResourceSellRateMode CalculateResourceSellRateType { get; set; }
    }
}
