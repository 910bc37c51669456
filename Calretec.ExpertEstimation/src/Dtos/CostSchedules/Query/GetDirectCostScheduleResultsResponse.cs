/*
 * Response carrying a DirectCostScheduleResultsAggregateDto at protobuf tag 1. The overridden
 * ErrorMessages and InfoMessages lists use tags 1000 and 1001 and start out empty rather than
 * null.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules.Query
{
	[ProtoContract]
	[DataContract]
	public class GetDirectCostScheduleResultsResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public DirectCostScheduleResultsAggregateDto DirectCostScheduleResultsAggregate { get; set; }

		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
