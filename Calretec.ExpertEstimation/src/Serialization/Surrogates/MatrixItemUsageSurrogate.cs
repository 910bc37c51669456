/*
 * Carries a MatrixItemUsage as a dictionary of quantities. Keys are converted to
 * MatrixItemIdentifierSurrogate on the way out and back to MatrixItemIdentifier on the way in, and
 * each entry's decimal is copied as is.
 */
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Dtos.Matrices;

namespace Calretec.ExpertEstimation.Serialization.Surrogates
{
    [ProtoContract]
    public class MatrixItemUsageSurrogate
    {
        public MatrixItemUsageSurrogate()
        {
            // Starting with an empty dictionary means a usage with no quantities reads back as
            // empty rather than null, since protobuf-net writes nothing for it.
            Quantities = new Dictionary<MatrixItemIdentifierSurrogate, decimal>(); 
        }

        public MatrixItemUsageSurrogate(Dictionary<MatrixItemIdentifierSurrogate, decimal> quantities)
        {
            Quantities = quantities ?? new Dictionary<MatrixItemIdentifierSurrogate, decimal>();
        }

        [ProtoMember(1)]
        public Dictionary<MatrixItemIdentifierSurrogate, decimal> Quantities { get; set; }

        public static implicit operator MatrixItemUsageSurrogate(MatrixItemUsage value)
        {
            // ToDictionary throws ArgumentException if two keys compare equal after conversion.
            return value == null
                ? null
                : new MatrixItemUsageSurrogate(
                    value.Quantities.ToDictionary(i => (MatrixItemIdentifierSurrogate) i.Key, i => i.Value));
        }

        public static implicit operator MatrixItemUsage(MatrixItemUsageSurrogate value)
        {
            return value == null
                ? null
                : new MatrixItemUsage(value.Quantities?.ToDictionary(i => (MatrixItemIdentifier) i.Key, i => i.Value));
        }
    }
}
