/*
 * Request for the overhead code allocations report. It adds an optional code set id and a cost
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
	public sealed class GetOverheadCodeAllocationsReportRequest : ReportRequestBase
	{
		[DataMember]
		[ProtoMember(1)]
		public Guid? CodeSetId { get; set; }

		/// <summary>
		/// Sent as tag 2. A receiver reads false when the flag is absent.
		/// </summary>
		[DataMember]
		[ProtoMember(2)]
		public bool ShowCostEstimateLines { get; set; }
	}
}
