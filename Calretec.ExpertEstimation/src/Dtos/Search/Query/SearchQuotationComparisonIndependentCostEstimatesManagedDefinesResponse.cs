/*
 * Search response whose Result, protobuf field 1, is a
 * QuotationComparisonIndependentCostEstimateManagedDefineSearchResultsDto; it also overrides and
 * serializes the ResponseBase error and info lists.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search.Query
{
	[ProtoContract]
	[DataContract]
	public class SearchQuotationComparisonIndependentCostEstimatesManagedDefinesResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public QuotationComparisonIndependentCostEstimateManagedDefineSearchResultsDto Result { get; set; }

		// Marked as ProtoMember to avoid conflicts with derived classes
		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		/// <summary>
		/// Field 1001 pairs with ErrorMessages at 1000; both are initialized empty, so they are
		/// never null on a new instance.
		/// </summary>
		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
