/*
 * Query message listing cost schedule item ids at tag 1. The list starts empty, so an unpopulated
 * request holds no ids rather than null.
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
	public class GetScheduleItemsForClipboardRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public List<Guid> CostScheduleItemIds { get; set; } = new List<Guid>();
	}
}
