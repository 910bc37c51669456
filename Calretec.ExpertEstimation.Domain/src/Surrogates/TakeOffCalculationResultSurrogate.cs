/*
 * Converts a take-off calculation result, a total plus one result per line, to and from a
 * protobuf-net contract. Each line is converted through TakeOffLineCalculationResultSurrogate, and
 * null converts to null.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class TakeOffCalculationResultSurrogate
    {
        public TakeOffCalculationResultSurrogate()
        {
            // An empty list keeps LineResults non-null when read data has no lines. The conversion
            // back enumerates it directly.
            LineResults = new List<TakeOffLineCalculationResultSurrogate>();
        }

        public TakeOffCalculationResultSurrogate(
            decimal total,
            List<TakeOffLineCalculationResultSurrogate> lineResults)
        {
            Total = total;
            LineResults = lineResults;
        }
        [ProtoMember(1)]
        public decimal Total { get; }
        [ProtoMember(2)]
        public List<TakeOffLineCalculationResultSurrogate> LineResults { get; }

        public static implicit operator TakeOffCalculationResultSurrogate(TakeOffCalculationResult value)
        {
            if (value != null)
            {
                return new TakeOffCalculationResultSurrogate(
                    value.Total,
                    value.LineResults.Select(i => (TakeOffLineCalculationResultSurrogate)(TakeOffLineCalculationResult)i).ToList());
            }

            return null;
        }

        public static implicit operator TakeOffCalculationResult(TakeOffCalculationResultSurrogate value)
        {
            if (value != null)
            {
                // The explicit type arguments make ToList build a list of
                // ITakeOffLineCalculationResult rather than of the concrete class. List<T> is not
                // covariant, so a List<TakeOffLineCalculationResult> could not be passed where a
                // list of the interface is needed.
                return new TakeOffCalculationResult(
                    value.Total,
                    value.LineResults.Select<TakeOffLineCalculationResultSurrogate, ITakeOffLineCalculationResult>(i => (TakeOffLineCalculationResult)i).ToList());
            }

            return null;
        }
    }
}
