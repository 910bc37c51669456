/*
 * Search response carrying a
 * SubcontractorComparisonItemCostEstimatesManagedDefinesSearchResultsDto as protobuf field 1,
 * along with overridden ResponseBase error and info message lists.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search.Query
{
	[ProtoContract]
	[DataContract]
	public class SearchSubcontractorComparisonItemCostEstimatesManagedDefinesResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public SubcontractorComparisonItemCostEstimatesManagedDefinesSearchResultsDto Result { get; set; }

		// Marked as ProtoMember to avoid conflicts with derived classes
		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		/// <summary>
		/// Takes 1001 after ErrorMessages; both lists initialize empty, so a response with no
		/// messages never yields null.
		/// </summary>
		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
