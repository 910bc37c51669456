/*
 * Response to the direct cost schedule children query. Tag 1 holds a
 * DirectCostScheduleAggregateDto, and ErrorMessages and InfoMessages override ResponseBase members
 * under tags 1000 and 1001, starting as empty lists.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules.Query
{
	[ProtoContract]
	[DataContract]
	public class GetDirectCostScheduleChildrenResponse : ResponseBase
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
