/*
 * Converts a project's set of spread groups between the domain aggregate and a protobuf-net
 * contract, mapping null to null. The aggregate's Id becomes ProjectId and back, and each group
 * goes through the single-group operators.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class SpreadGroupsSurrogate
	{
		[ProtoMember(1)]
		public Guid ProjectId { get; }

		[ProtoMember(2)]
		public List<SpreadGroupSurrogate> Items { get; }

		[ProtoMember(3)]
		public int Version { get; }

		public SpreadGroupsSurrogate()
		{
			Items = new List<SpreadGroupSurrogate>();
		}

		public SpreadGroupsSurrogate(
			Guid projectId,
			List<SpreadGroupSurrogate> items,
			int version)
		{
			ProjectId = projectId;
			Items = items;
			Version = version;
		}

		public static implicit operator SpreadGroupsSurrogate(SpreadGroups value)
		{
			return value == null
				? null : new SpreadGroupsSurrogate(
					value.Id,
					value.Items.Select(i => (SpreadGroupSurrogate)(SpreadGroup)i).ToList(),
					value.Version);
		}

		public static implicit operator SpreadGroups(SpreadGroupsSurrogate value)
		{
			return value == null
				? null : new SpreadGroups(
					value.ProjectId,
					value.Items.Select(i => (SpreadGroup)i))
				{
					Version = value.Version
				};
		}
	}
}
