/*
 * Query message pairing the Guid ProjectId of an external project at tag 1 with a list of cost
 * schedule item ids at tag 2. The list starts empty rather than null.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules.Query
{
	[ProtoContract]
	[DataContract]
	public class GetOverheadCostScheduleItemsForExternalProjectForClipboardRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid ProjectId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public List<Guid> CostScheduleItemIds { get; set; } = new List<Guid>();
	}
}
