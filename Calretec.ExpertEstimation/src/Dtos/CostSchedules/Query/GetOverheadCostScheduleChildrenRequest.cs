/*
 * Query message carrying TargetProjectId at tag 1, where the direct cost children request carries
 * TargetItemId instead.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules.Query
{
	[ProtoContract]
	[DataContract]
	public class GetOverheadCostScheduleChildrenRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid TargetProjectId { get; set; }
	}
}
