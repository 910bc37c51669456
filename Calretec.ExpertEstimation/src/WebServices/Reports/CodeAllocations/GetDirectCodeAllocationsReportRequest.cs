/*
 * Request for the direct code allocations report. It adds an optional code set id and a cost
 * estimate line flag to ReportRequestBase.
 */
using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.Reports.CodeAllocations
{
	[DataContract]
	[ProtoContract]
	public sealed class GetDirectCodeAllocationsReportRequest : ReportRequestBase
	{
		/// <summary>
		/// This is nullable, and a null value is simply left out of the protobuf payload.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public Guid? CodeSetId { get; set; }

		[DataMember]
		[ProtoMember(2)]
		public bool ShowCostEstimateLines { get; set; }
	}
}
