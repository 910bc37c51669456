/*
 * Groups a code's direct schedule item allocations under the code and its code set; CodeDto embeds
 * one of these.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Codes
{
	[ProtoContract]
	[DataContract]
	public class CodeDirectScheduleItemAllocationsDto
	{
		public CodeDirectScheduleItemAllocationsDto()
		{
			DirectScheduleItemAllocations = new List<CodeDirectScheduleItemAllocationDto>();
		}
		[ProtoMember(1)]
		[DataMember]
		public Guid CodeId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public Guid CodeSetId { get; set; }

		/// <summary>
		/// OverwriteList makes protobuf-net replace any existing list rather than append to it, so
		/// merging into a populated instance does not duplicate entries.
		/// </summary>
		[ProtoMember(3, OverwriteList = true)]
		[DataMember]
		public List<CodeDirectScheduleItemAllocationDto> DirectScheduleItemAllocations { get; set; }
	}	
}
