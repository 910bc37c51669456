/*
 * Converts SpecificMarginCalculationResult to and from a protobuf-net contract that carries its
 * item type and margin total. A null value becomes null in both directions.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Serialization.Surrogates
{
    [ProtoBuf.ProtoContract]
    public class SpecificMarginCalculationResultSurrogate
    {
        /// <summary>
        /// Fields 1 and 2 fix the wire format, so renumbering them breaks reading of data that was
        /// already stored.
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        public ApplyMarginToItemType ApplyToItemType { get; set; }

        [ProtoBuf.ProtoMember(2)]
        public decimal MarginTotal { get; set; }

        public static implicit operator SpecificMarginCalculationResultSurrogate(SpecificMarginCalculationResult value) {
            return value == null ? null : new SpecificMarginCalculationResultSurrogate {
                ApplyToItemType = value.ApplyToItemType,
                MarginTotal = value.MarginTotal
            };
        }

        public static implicit operator SpecificMarginCalculationResult(SpecificMarginCalculationResultSurrogate value) {
            return value == null ? null : new SpecificMarginCalculationResult(value.ApplyToItemType, value.MarginTotal);
        }
    }
}
