/*
 * Search response holding a ProjectSummaryPostmarginAdjustmentsSearchResultsDto as protobuf field
 * 1, together with error and info message lists overridden from ResponseBase.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search.Query
{
	[ProtoContract]
	[DataContract]
	public class SearchProjectSummaryPostmarginAdjustmentsResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public ProjectSummaryPostmarginAdjustmentsSearchResultsDto Result { get; set; }

		// Marked as ProtoMember to avoid conflicts with derived classes
		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		/// <summary>
		/// Paired with ErrorMessages at 1001; each list starts empty, so an instance with no
		/// messages never returns null.
		/// </summary>
		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
