/*
 * Response whose tag 1 payload is a single DirectCostScheduleWithSpreadGroupDto. The overridden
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
	public class GetDirectCostScheduleWithSpreadGroupsResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public DirectCostScheduleWithSpreadGroupDto DirectCostScheduleWithSpreadGroup { get; set; }

		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
