/*
 * Search response whose Result, protobuf field 1, is a
 * MatrixCostEstimateTemplateCostEstimateSearchResultsDto, alongside overridden ResponseBase error
 * and info lists.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search.Query
{
	[ProtoContract]
	[DataContract]
	public class SearchMatrixCostEstimateTemplateCostEstimatesResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public MatrixCostEstimateTemplateCostEstimateSearchResultsDto Result { get; set; }

		// Marked as ProtoMember to avoid conflicts with derived classes
		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		/// <summary>
		/// Sits beside ErrorMessages at 1001; both lists initialize empty, so readers need no null
		/// check.
		/// </summary>
		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
