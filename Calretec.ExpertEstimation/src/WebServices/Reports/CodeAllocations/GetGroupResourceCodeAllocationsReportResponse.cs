/*
 * Response carrying a group resource code allocations report DTO together with the error and info
 * lists inherited from ResponseBase.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Reports.CodeAllocations
{
	[DataContract]
	[ProtoContract]
	public class GetGroupResourceCodeAllocationsReportResponse: ResponseBase
	{
		/// <summary>
		/// There is no constructor that takes the report, so it is assigned through this setter and
		/// stays null if never set.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public GroupResourceCodeAllocationsReportDto ReportDto { get; set; }

		/// <summary>
		/// Both message lists start empty, so callers can add messages without a null check when
		/// the object is built normally.
		/// </summary>
		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new();
	}
}
