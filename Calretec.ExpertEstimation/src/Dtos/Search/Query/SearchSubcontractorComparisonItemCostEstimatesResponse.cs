/*
 * Search response whose Result, protobuf field 1, is a
 * SubcontractorComparisonItemCostEstimateSearchResultsDto, together with error and info lists
 * overridden from ResponseBase.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search.Query
{
	[ProtoContract]
	[DataContract]
	public class SearchSubcontractorComparisonItemCostEstimatesResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public SubcontractorComparisonItemCostEstimateSearchResultsDto Result { get; set; }

		// Marked as ProtoMember to avoid conflicts with derived classes
		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		/// <summary>
		/// Paired with ErrorMessages at 1000; both start as empty lists, so callers need no null
		/// check.
		/// </summary>
		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
