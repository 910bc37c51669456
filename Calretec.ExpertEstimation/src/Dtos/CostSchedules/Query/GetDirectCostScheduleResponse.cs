/*
 * Response carrying a DirectCostScheduleAggregateDto at tag 1. ErrorMessages and InfoMessages
 * override ResponseBase members at tags 1000 and 1001 and start out as empty lists.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules.Query
{
	[ProtoContract]
	[DataContract]
	public class GetDirectCostScheduleResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public DirectCostScheduleAggregateDto DirectCostScheduleAggregate { get; set; }

		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
