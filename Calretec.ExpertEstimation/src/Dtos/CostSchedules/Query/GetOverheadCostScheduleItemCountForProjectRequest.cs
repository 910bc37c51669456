/*
 * Query message carrying one Guid, ProjectId, serialised under protobuf tag 1 and as a data
 * member.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules.Query
{
	[ProtoContract]
	[DataContract]
	public class GetOverheadCostScheduleItemCountForProjectRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid ProjectId { get; set; }
	}
}
