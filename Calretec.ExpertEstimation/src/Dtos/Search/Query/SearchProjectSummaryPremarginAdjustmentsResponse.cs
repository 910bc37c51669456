/*
 * Search response wrapping a ProjectSummaryPremarginAdjustmentsSearchResultsDto in protobuf field
 * 1, with the ResponseBase error and info lists overridden and serialized.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search.Query
{
	[ProtoContract]
	[DataContract]
	public class SearchProjectSummaryPremarginAdjustmentsResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public ProjectSummaryPremarginAdjustmentsSearchResultsDto Result { get; set; }

		// Marked as ProtoMember to avoid conflicts with derived classes
		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		/// <summary>
		/// Field 1001 sits next to ErrorMessages; both lists are created empty, so callers can add
		/// to them at once.
		/// </summary>
		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
