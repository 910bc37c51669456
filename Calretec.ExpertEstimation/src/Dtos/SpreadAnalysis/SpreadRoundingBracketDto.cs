/*
 * Holds one rounding bracket as an upper value, a number of decimal places and a rate-only flag,
 * all set through the public constructor.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SpreadAnalysis
{
    [ProtoContract]
    [DataContract]
    public class SpreadRoundingBracketDto
    {
        /// <summary>
        /// Private, so outside code must supply all three values; protobuf-net can still use a
        /// private parameterless constructor when deserializing.
        /// </summary>
        private SpreadRoundingBracketDto()
        {
        }

        public SpreadRoundingBracketDto(int valueUpTo, int roundToDecimalPlaces, bool isRateOnly)
        {
            ValueUpTo = valueUpTo;
            RoundToDecimalPlaces = roundToDecimalPlaces;
            IsRateOnly = isRateOnly;
        }

        [ProtoMember(1)]
        [DataMember]
        public int ValueUpTo { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public int RoundToDecimalPlaces { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public bool IsRateOnly { get; set; }
    }
}
