/*
 * Converts one take-off attribute, with its id, name, description and sort order, to and from a
 * protobuf-net contract. Null converts to null.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffAttributes;
using Calretec.ExpertEstimation.Domain.Surrogates;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class TakeOffAttributeSurrogate
    {
        public TakeOffAttributeSurrogate()
        {
        }

        public TakeOffAttributeSurrogate(Guid id, string name, string description, int sortOrder)
        {
            Id = id;
            Name = name;
            Description = description;
            SortOrder = sortOrder;
        }
        /// <summary>
        /// Tags 1 to 4 set the stored layout of id, name, description and sort order. Renumbering
        /// one makes existing data read into the wrong property.
        /// </summary>
        [ProtoMember(1)]
        public Guid Id { get; }
        [ProtoMember(2)]
        public string Name { get; }
        [ProtoMember(3)]
        public string Description { get; }
        [ProtoMember(4)]
        public int SortOrder { get; }

        public static implicit operator TakeOffAttributeSurrogate(TakeOffAttribute value)
        {
            if (value != null)
            {
                return new TakeOffAttributeSurrogate(value.Id, value.Name, value.Description, value.SortOrder);
            }

            return null;
        }

        public static implicit operator TakeOffAttribute(TakeOffAttributeSurrogate value)
        {
            if (value != null)
            {
                // The domain constructor takes no id, so the object initializer assigns Id
                // afterwards. Without it the rebuilt attribute would not keep the id it was saved
                // with.
                return new TakeOffAttribute(value.Name, value.Description, value.SortOrder)
                           {
                               Id = value.Id
                           };
            }

            return null;
        }
    }
}
