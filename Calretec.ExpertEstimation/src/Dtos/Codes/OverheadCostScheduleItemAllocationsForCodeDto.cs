/*
 * Carries, for one code, a decimal per Guid; CodeDto holds the same shape in
 * AllocatedOverheadCostScheduleItems.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Codes
{
	[ProtoContract]
	[DataContract]
	public class OverheadCostScheduleItemAllocationsForCodeDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid CodeId { get; set; }

		[ProtoMember(2, OverwriteList = true)]
		[DataMember]
		public Dictionary<Guid, decimal> AllocatedScheduleItems { get; set; } = new Dictionary<Guid, decimal>();
	}

}
