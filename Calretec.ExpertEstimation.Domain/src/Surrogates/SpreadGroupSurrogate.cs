/*
 * Converts a spread group between the domain entity and a protobuf-net contract: its id, name,
 * unit, description and the ids of its assigned direct cost schedules. Null maps to null, and the
 * id list is copied in each direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class SpreadGroupSurrogate
	{
		[ProtoMember(1)]
		public Guid Id { get; set; }

		[ProtoMember(2)]
		public string Name { get; set; }

		[ProtoMember(3)]
		public string Description { get; set; }

		[ProtoMember(4)]
		public List<Guid> AssignedDirectCostScheduleIds { get; }


        [ProtoMember(5)]
        public string Unit { get; set; }



		public SpreadGroupSurrogate()
		{
			AssignedDirectCostScheduleIds = new List<Guid>();
		}


		/// <summary>
		/// The unit comes between name and description in the parameters although its tag is 5. All
		/// three are strings, so a swapped argument still compiles.
		/// </summary>
		public SpreadGroupSurrogate(
			Guid id,
			string name,
            string unit,
			string description,
			List<Guid> assignedDirectCostScheduleIds)
		{
			Id = id;
			Name = name;
			Unit = unit;
			Description = description;
			AssignedDirectCostScheduleIds = assignedDirectCostScheduleIds;
		}


		public static implicit operator SpreadGroupSurrogate(SpreadGroup value)
		{
			return value == null
				? null
				: new SpreadGroupSurrogate(
					value.Id,
					value.Name,
                    value.Unit,
					value.Description,
					value.AssignedDirectCostScheduleIds.ToList());
		}

		public static implicit operator SpreadGroup(SpreadGroupSurrogate value)
		{
			return value == null
				? null
				: new SpreadGroup(
					value.Id,
					value.Name,
                    value.Unit,
					value.Description,
					value.AssignedDirectCostScheduleIds.ToList());
		}
	}
}
