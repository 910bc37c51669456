/*
 * Wraps a Guid list so it can serve as a dictionary value in CodeDto and
 * GroupResourceCostEstimateLineAllocationsForCodeDto.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Codes.NestedCollectionDtos
{
	[DataContract]
	[ProtoContract]
	public sealed class LineAllocationsDto
	{
		public LineAllocationsDto()
		{

		}

		/// <summary>
		/// Stores the given list itself; passing null leaves Lines null.
		/// </summary>
		public LineAllocationsDto(List<Guid> lines)
		{
			Lines = lines;
		}

		[ProtoMember(1, OverwriteList = true)]
		[DataMember]
		public List<Guid> Lines { get; set; } = new List<Guid>();
	}
}
