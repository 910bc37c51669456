/*
 * Response to the external project overhead query. Tag 1 holds a
 * DataRelayOverheadCostScheduleAggregateDto rather than the OverheadCostScheduleAggregateDto of
 * the plain query, and the message lists use tags 1000 and 1001.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules.Query
{
	[ProtoContract]
	[DataContract]
	public class GetOverheadCostScheduleFromExternalProjectResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public DataRelayOverheadCostScheduleAggregateDto DataRelayOverheadCostSchedule { get; set; }

		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
