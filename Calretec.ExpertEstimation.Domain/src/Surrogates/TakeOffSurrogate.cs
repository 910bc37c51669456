/*
 * Carries a take-off's ordered list of lines to and from a protobuf surrogate, one line at a time
 * through TakeOffLineSurrogate.
 */
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class TakeOffSurrogate
    {
        [ProtoMember(1)]
        public List<TakeOffLineSurrogate> Lines { get; }

        public TakeOffSurrogate()
        {
            Lines = new List<TakeOffLineSurrogate>();
        }

        public TakeOffSurrogate(List<TakeOffLineSurrogate> lines)
        {
            Lines = lines;
        }

        public static implicit operator TakeOffSurrogate(TakeOff value)
        {
            // Order is kept; each line is cast to TakeOffLine to reach its conversion.
            return value == null ? null : new TakeOffSurrogate(
                value.Lines.Select(i => (TakeOffLineSurrogate)(TakeOffLine)i).ToList());
        }

        public static implicit operator TakeOff(TakeOffSurrogate value)
        {
            // The explicit type arguments make the result a List<ITakeOffLine>; List<T> is
            // invariant, so a List<TakeOffLine> would not convert to it.
            return value == null ? null : new TakeOff(
                (value.Lines ?? new List<TakeOffLineSurrogate>())
                    .Select<TakeOffLineSurrogate, ITakeOffLine>(i => (TakeOffLine)i)
                    .ToList());
        }
    }
}
