/*
 * Converts a take-off define list to and from a protobuf-net contract by converting each define
 * through TakeOffDefineSurrogate in list order. Null converts to null.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffDefines;
using Calretec.ExpertEstimation.Domain.Surrogates;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class TakeOffDefineListSurrogate
    {
        public TakeOffDefineListSurrogate()
        {
            // Starting with an empty list keeps Items non-null when read data has no defines,
            // because the conversion back enumerates it without a check.
            Items = new List<TakeOffDefineSurrogate>();
        }

        public TakeOffDefineListSurrogate(List<TakeOffDefineSurrogate> items)
        {
            Items = items;
        }
        [ProtoMember(1)]
        public List<TakeOffDefineSurrogate> Items { get; }

        public static implicit operator TakeOffDefineListSurrogate(TakeOffDefineList value)
        {
            if (value != null)
            {
                // Each define is cast to the concrete TakeOffDefine so that its conversion to the
                // surrogate applies.
                return new TakeOffDefineListSurrogate(value.Items.Select(i => (TakeOffDefineSurrogate)(TakeOffDefine)i).ToList());
            }

            return null;
        }

        public static implicit operator TakeOffDefineList(TakeOffDefineListSurrogate value)
        {
            if (value != null)
            {
                return new TakeOffDefineList(value.Items.Select(i => (TakeOffDefine)i).ToList());
            }

            return null;
        }
    }
}
