/*
 * Carries a PostMarginAdjustment, made of a line number, a description and an optional amount,
 * through protobuf-net serialization. Implicit operators map it field for field in each direction,
 * and null converts to null.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class PostMarginAdjustmentSurrogate
    {
        [ProtoMember(1)]
        public int LineNumber { get; }
      
        [ProtoMember(2)]
        public string Description { get; }
        
        /// <summary>
        /// Nullable, so an adjustment with no amount round-trips as null rather than as zero.
        /// </summary>
        [ProtoMember(3)]
        public decimal? Amount { get; }

        public PostMarginAdjustmentSurrogate()
        {            
        }

        public PostMarginAdjustmentSurrogate(int lineNumber, string description,
            decimal? amount)
        {
            LineNumber = lineNumber;
            Description = description;
            Amount = amount;
        }

        public static implicit operator PostMarginAdjustmentSurrogate(PostMarginAdjustment value)
        {
            return value != null
                ? new PostMarginAdjustmentSurrogate(value.LineNumber, value.Description,
                    value.Amount)
                : null;
        }
        /// <summary>
        /// Rebuilds the adjustment through its three-argument constructor, passing the values in
        /// the same order the surrogate stores them.
        /// </summary>
        public static implicit operator PostMarginAdjustment(PostMarginAdjustmentSurrogate value)
        {
            return value != null
                ? new PostMarginAdjustment(value.LineNumber, value.Description, value.Amount)
                : null;
        }
    }
}
