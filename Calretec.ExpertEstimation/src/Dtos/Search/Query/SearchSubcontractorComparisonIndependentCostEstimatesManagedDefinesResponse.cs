/*
 * Search response holding a
 * SubcontractorComparisonIndependentCostEstimatesManagedDefinesSearchResultsDto as protobuf field
 * 1, plus error and info message lists overridden from ResponseBase.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search.Query
{
	[ProtoContract]
	[DataContract]
	public class SearchSubcontractorComparisonIndependentCostEstimatesManagedDefinesResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public SubcontractorComparisonIndependentCostEstimatesManagedDefinesSearchResultsDto Result { get; set; }

		// Marked as ProtoMember to avoid conflicts with derived classes
		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		/// <summary>
		/// Field 1001 sits next to ErrorMessages; both lists are created empty, so neither is null
		/// on a new response.
		/// </summary>
		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
