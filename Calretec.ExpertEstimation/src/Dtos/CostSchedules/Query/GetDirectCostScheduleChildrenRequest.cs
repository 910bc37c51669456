/*
 * Query message carrying one Guid, TargetItemId, serialised by protobuf-net under tag 1 and by
 * DataContractSerializer as a data member.
 */
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules.Query
{
	[ProtoContract]
	[DataContract]
	public class GetDirectCostScheduleChildrenRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid TargetItemId { get; set; }
	}
}
