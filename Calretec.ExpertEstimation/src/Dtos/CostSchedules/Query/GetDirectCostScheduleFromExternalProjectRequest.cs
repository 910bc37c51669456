/*
 * Query message carrying the Guid ProjectId of an external project, serialised under protobuf tag
 * 1 and as a data member.
 */
using Calretec.ExpertEstimation.Interfaces; using System;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules.Query
{
	[ProtoContract]
	[DataContract]
	public class GetDirectCostScheduleFromExternalProjectRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid ProjectId { get; set; }
	}
}
