/*
 * Carries escalated resource values, keyed by resource id and then by date, between the escalation
 * domain object and a protobuf-net contract. Both conversions rebuild the outer dictionary and
 * every inner dictionary entry by entry, replacing a null inner dictionary with an empty one. A
 * null object converts to null.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Extensions;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class EscalatedResourceValueSurrogate
	{
		[ProtoMember(1)] public Dictionary<Guid, Dictionary<DateTime, decimal>> ResourceValuesByDateById { get; }

		public EscalatedResourceValueSurrogate()
		{
			ResourceValuesByDateById = new Dictionary<Guid, Dictionary<DateTime, decimal>>();
		}

		public EscalatedResourceValueSurrogate(Dictionary<Guid, Dictionary<DateTime, decimal>> resourceValuesByDateById)
		{
			ResourceValuesByDateById = resourceValuesByDateById;
		}

		public static implicit operator EscalatedResourceValueSurrogate(EscalatedResourceValue value)
		{
			// Example: a resource whose date map is null is written as that resource id with an
			// empty map, so after a round trip it reads back as an empty entry rather than null.
			return value == null
				? null
				: new EscalatedResourceValueSurrogate(value.ResourceValuesPerDatePerId.ToDictionaryWithCapacity(
					k => k.Key,
					v => v.Value?.ToDictionaryWithCapacity(k => k.Key, vv => vv.Value) ?? new Dictionary<DateTime, decimal>()));
		}

		public static implicit operator EscalatedResourceValue(EscalatedResourceValueSurrogate value)
		{
			return value == null
				? null
				: new EscalatedResourceValue(value.ResourceValuesByDateById.ToDictionaryWithCapacity(
					k => k.Key,
					v => v.Value?.ToDictionaryWithCapacity(k => k.Key, vv => vv.Value) ?? new Dictionary<DateTime, decimal>()));
		}
	}
}
