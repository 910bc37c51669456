/*
 * Pairs an upper value bound with the number of decimal places to round to, both as protobuf
 * integer fields.
 */
using System;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ClipboardModel
{
    [Serializable]
    [ProtoContract]
    public class SpreadRoundingBracketClipboardModel : IAmAClipboardModel
    {
        [ProtoMember(1)]
        public int ValueUpTo { get; set; }
        [ProtoMember(2)]
        public int RoundToDecimalPlaces { get; set; }
    }
}
