/*
 * Converts an escalation activity result, made up of its id and its item results keyed by Guid, to
 * and from a protobuf-net contract. Each item result is converted on its own through the
 * EscalationItemResult surrogate conversions, and a null activity result converts to null.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Extensions;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class EscalationActivityResultSurrogate
	{
		[ProtoMember(1)] public Guid ActivityId { get; }
		[ProtoMember(2)] public Dictionary<Guid, EscalationItemResultSurrogate> ItemEscalationResults { get; }

		public EscalationActivityResultSurrogate()
		{
			ItemEscalationResults = new Dictionary<Guid, EscalationItemResultSurrogate>();
		}

		public EscalationActivityResultSurrogate(Guid activityId, Dictionary<Guid, EscalationItemResultSurrogate> itemEscalationResults)
		{
			ActivityId = activityId;
			ItemEscalationResults = itemEscalationResults;
		}

		public static implicit operator EscalationActivityResultSurrogate(EscalationActivityResult value)
		{
			// The result's Id is written as ActivityId. Each item is first cast to the concrete
			// EscalationItemResult so that its surrogate conversion applies; an item of any other
			// runtime type makes that cast throw.
			return value == null
				? null
				: new EscalationActivityResultSurrogate(
					value.Id,
					value.ItemEscalationResults.ToDictionaryWithCapacity(
						i => i.Key,
						i => (EscalationItemResultSurrogate)(EscalationItemResult)i.Value));
		}

		public static implicit operator EscalationActivityResult(EscalationActivityResultSurrogate value)
		{
			// ActivityId is passed back as the first constructor argument. Each converted item is
			// upcast to IEscalationItemResult to match the dictionary type the activity result is
			// constructed with.
			return value == null
				? null
				: new EscalationActivityResult(
					value.ActivityId,
					value.ItemEscalationResults.ToDictionaryWithCapacity(i => i.Key, i => (IEscalationItemResult)(EscalationItemResult)i.Value));
		}
	}
}
