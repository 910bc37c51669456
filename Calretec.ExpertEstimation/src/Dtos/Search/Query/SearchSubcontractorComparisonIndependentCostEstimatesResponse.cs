/*
 * Search response wrapping a SubcontractorComparisonIndependentCostEstimateSearchResultsDto in
 * field 1, with the ResponseBase error and info lists overridden and serialized.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search.Query
{
	[ProtoContract]
	[DataContract]
	public class SearchSubcontractorComparisonIndependentCostEstimatesResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public SubcontractorComparisonIndependentCostEstimateSearchResultsDto Result { get; set; }

		// Marked as ProtoMember to avoid conflicts with derived classes
		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		/// <summary>
		/// Numbered beside ErrorMessages; each list starts empty, so messages can be added at once
		/// without creating it.
		/// </summary>
		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
