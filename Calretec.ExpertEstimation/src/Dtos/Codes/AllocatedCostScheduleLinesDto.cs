using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Codes
{
	/// <summary>
	/// The cost estimate lines of one cost schedule item that are allocated to a code. Wrapping the
	/// list lets it travel as a dictionary value, since protobuf cannot nest a list directly.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public sealed class AllocatedCostScheduleLinesDto
	{
		public AllocatedCostScheduleLinesDto()
		{
		}

		/// <summary>
		/// Copies the line ids, so later changes to the source list do not show here.
		/// </summary>
		public AllocatedCostScheduleLinesDto(IEnumerable<Guid> lines)
		{
			Lines = lines == null ? new List<Guid>() : new List<Guid>(lines);
		}

		[ProtoMember(1, OverwriteList = true)]
		[DataMember]
		public List<Guid> Lines { get; set; } = new List<Guid>();
	}
}
