/*
 * Carries a calculation context through protobuf serialization: a set of ids, a map from each id
 * to its child ids, and a deferred flag. Both implicit operators replace a null child set with an
 * empty HashSet, so a child entry {A: null} arrives as {A: {}}. Null converts to null.
 */
using ProtoBuf;
using Entity = Calretec.ExpertEstimation.Domain.Entities.CalculationAggregate.CalculationContext;
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CalculationContextSurrogate
    {
        public CalculationContextSurrogate()
        {
            Ids = new HashSet<Guid>();
            Children = new Dictionary<Guid, HashSet<Guid>>();
        }

        public CalculationContextSurrogate(HashSet<Guid> ids, Dictionary<Guid, HashSet<Guid>> children, bool isDeferred)
        {
            Ids = ids;
            Children = children;
            IsDeferred = isDeferred;
        }

        [ProtoMember(1)]
        public HashSet<Guid> Ids { get; }

        [ProtoMember(2)]
        public Dictionary<Guid, HashSet<Guid>> Children { get; }

        [ProtoMember(3)]
        public bool IsDeferred { get; }

        public static implicit operator CalculationContextSurrogate(Entity value)
        {
            if (value == null)
                return null;

            // The entity's id set and each child set are cast to HashSet<Guid> because the
            // surrogate stores concrete sets, so a set of another runtime type would fail the
            // cast; the id set is passed on rather than copied.
            return new CalculationContextSurrogate(
                (HashSet<Guid>)value.Ids,
                value.Children.ToDictionaryWithCapacity(i => i.Key, i => (HashSet<Guid>)i.Value ?? new HashSet<Guid>()),
                value.IsDeferred);
        }

        public static implicit operator Entity(CalculationContextSurrogate value)
        {
            if (value == null)
                return null;

            // The surrogate's Ids set goes straight to the entity, while the children map is
            // rebuilt with its values typed as ISet<Guid>.
            return new Entity(
                value.Ids,
                value.Children.ToDictionaryWithCapacity(i => i.Key, i => (ISet<Guid>)(i.Value ?? new HashSet<Guid>())),
                value.IsDeferred);
        }
    }
}
