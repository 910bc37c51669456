/*
 * Converts the result of one spread pool between the domain type and a protobuf-net contract. The
 * result is three dictionaries of decimal amounts keyed by resource type, the last one grouped by
 * source id. Null converts to null in both directions.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class SpreadPoolResultSurrogate
	{
		[ProtoMember(1)]
		public Dictionary<ResourceType, decimal> RegularSpreadValue { get; set; }

		[ProtoMember(2)]
		public Dictionary<ResourceType, decimal> SpecificAllocationValue { get; set; }

		[ProtoMember(3)]
		public Dictionary<Guid, Dictionary<ResourceType, decimal?>> SpecificAllocationValueBySourceId { get; set; }


		public SpreadPoolResultSurrogate()
		{
			RegularSpreadValue = new Dictionary<ResourceType, decimal>();
			SpecificAllocationValue = new Dictionary<ResourceType, decimal>();
			SpecificAllocationValueBySourceId = new Dictionary<Guid, Dictionary<ResourceType, decimal?>>();
		}


		public SpreadPoolResultSurrogate(
			Dictionary<ResourceType, decimal> regularSpreadValue,
			Dictionary<ResourceType, decimal> specificAllocationValue,
			Dictionary<Guid, Dictionary<ResourceType, decimal?>> specificAllocationValueBySourceId)
		{
			RegularSpreadValue = regularSpreadValue;
			SpecificAllocationValue = specificAllocationValue;
			SpecificAllocationValueBySourceId = specificAllocationValueBySourceId;
		}


		public static implicit operator SpreadPoolResultSurrogate(SpreadPoolResult value)
		{
			// Copies each dictionary. An inner per-source dictionary that is null becomes an empty
			// one, so every source id in the surrogate maps to a dictionary.
			return value == null
				? null
				: new SpreadPoolResultSurrogate(
					value.RegularSpreadValue.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
					value.SpecificAllocationValue.ToDictionaryWithCapacity(i => i.Key, i => i.Value),
					value.SpecificAllocationValueBySourceId.ToDictionaryWithCapacity(i => i.Key, i => i.Value?.ToDictionaryWithCapacity(j => j.Key, j => j.Value) ?? new Dictionary<ResourceType, decimal?>()));
		}

		public static implicit operator SpreadPoolResult(SpreadPoolResultSurrogate value)
		{
			// The first two dictionaries go to the domain constructor as they are, without the
			// copy made in the other direction. A null outer per-source dictionary becomes an
			// empty one, and a null inner one becomes empty too: for example, a source id mapped
			// to null comes out mapped to an empty dictionary.
			return value == null
				? null
				: new SpreadPoolResult(
					value.RegularSpreadValue,
					value.SpecificAllocationValue,
					value.SpecificAllocationValueBySourceId?.ToDictionaryWithCapacity(i => i.Key, i => i.Value as IDictionary<ResourceType, decimal?> ?? new Dictionary<ResourceType, decimal?>()) ?? new Dictionary<Guid, IDictionary<ResourceType, decimal?>>());
		}
	}
}
