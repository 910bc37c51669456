/*
 * Converts a take-off attribute list, made of a lock id and its attributes, to and from a
 * protobuf-net contract. Each attribute is converted through TakeOffAttributeSurrogate, and null
 * converts to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffAttributes;
using Calretec.ExpertEstimation.Domain.Surrogates;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class TakeOffAttributeListSurrogate
    {
        public TakeOffAttributeListSurrogate()
        {
            // An empty starting list keeps Items non-null after reading data with no attributes.
            // The conversion back needs this because it enumerates Items directly.
            Items = new List<TakeOffAttributeSurrogate>();
        }

        public TakeOffAttributeListSurrogate(Guid lockId, List<TakeOffAttributeSurrogate> items)
        {
            LockId = lockId;
            Items = items;
        }
        /// <summary>
        /// Tag 1 carries the lock id and tag 2 the attributes. Changing either number breaks
        /// reading data that already exists.
        /// </summary>
        [ProtoMember(1)]
        public Guid LockId { get; }
        [ProtoMember(2)]
        public List<TakeOffAttributeSurrogate> Items { get; }

        public static implicit operator TakeOffAttributeListSurrogate(TakeOffAttributeList value)
        {
            if (value != null)
            {
                // The LockId is copied unchanged. Attributes keep their list order, and each is
                // cast to the concrete TakeOffAttribute before conversion.
                return new TakeOffAttributeListSurrogate(
                    value.LockId,
                    value.Items.Select(i => (TakeOffAttributeSurrogate)(TakeOffAttribute)i).ToList());
            }

            return null;
        }

        public static implicit operator TakeOffAttributeList(TakeOffAttributeListSurrogate value)
        {
            if (value != null)
            {
                return new TakeOffAttributeList(
                    value.LockId,
                    value.Items.Select(i => (TakeOffAttribute)i).ToList());
            }

            return null;
        }
    }
}
