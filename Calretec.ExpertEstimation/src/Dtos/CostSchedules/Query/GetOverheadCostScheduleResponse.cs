/*
 * Response carrying an OverheadCostScheduleAggregateDto at tag 1. ErrorMessages and InfoMessages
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
	public class GetOverheadCostScheduleResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public OverheadCostScheduleAggregateDto OverheadCostSchedule { get; set; }

		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
