/*
 * Response wrapping a resource code allocations report, with error and info message lists from
 * ResponseBase.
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
	public sealed class GetResourceCodeAllocationsReportResponse : ResponseBase
	{
		/// <summary>
		/// This private constructor forces external code through the report constructor.
		/// protobuf-net can still call it when decoding.
		/// </summary>
		private GetResourceCodeAllocationsReportResponse() { }

		public GetResourceCodeAllocationsReportResponse(ResourceCodeAllocationsReportDto report) => Report = report;

		[DataMember]
		[ProtoMember(1)]
		public ResourceCodeAllocationsReportDto Report { get; set; }

		/// <summary>
		/// Both lists start empty under protobuf-net. DataContractSerializer skips initializers, so
		/// a missing list arrives as null there.
		/// </summary>
		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new();
	}
}
