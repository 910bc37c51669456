/*
 * Response whose payload is a plain int, ScheduleItemCount, at tag 1; a response whose count is
 * never set reads as 0. The message lists use tags 1000 and 1001 and start out empty.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules.Query
{
	[ProtoContract]
	[DataContract]
	public class GetScheduleItemCountForProjectResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public int ScheduleItemCount { get; set; }

		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
