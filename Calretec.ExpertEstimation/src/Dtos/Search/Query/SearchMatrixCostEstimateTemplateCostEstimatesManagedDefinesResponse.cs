/*
 * Search response that carries a
 * MatrixCostEstimateTemplateCostEstimatesManagedDefinesSearchResultsDto as protobuf field 1, plus
 * the error and info message lists it overrides from ResponseBase.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search.Query
{
	[ProtoContract]
	[DataContract]
	public class SearchMatrixCostEstimateTemplateCostEstimatesManagedDefinesResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public MatrixCostEstimateTemplateCostEstimatesManagedDefinesSearchResultsDto Result { get; set; }

		// Marked as ProtoMember to avoid conflicts with derived classes
		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		/// <summary>
		/// Numbered next to ErrorMessages; both lists start empty, so a response without messages
		/// never yields null.
		/// </summary>
		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
