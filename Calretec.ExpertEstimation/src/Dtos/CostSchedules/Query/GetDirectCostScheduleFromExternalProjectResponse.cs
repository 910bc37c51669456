/*
 * Response to the external project direct cost schedule query. Its payload at tag 1 is a
 * DataRelayDirectCostScheduleAggregateDto rather than the DirectCostScheduleAggregateDto used by
 * the plain query's response; error and info message lists sit at tags 1000 and 1001.
 */
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules.Query
{
	[ProtoContract]
	[DataContract]
	public class GetDirectCostScheduleFromExternalProjectResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public DataRelayDirectCostScheduleAggregateDto DataRelayDirectCostScheduleAggregate { get; set; }

		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
