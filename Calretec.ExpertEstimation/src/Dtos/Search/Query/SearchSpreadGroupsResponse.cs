/*
 * Search response carrying a SpreadGroupsSearchResultsDto in protobuf field 1, plus error and info
 * message lists overridden from ResponseBase.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search.Query
{
	[ProtoContract]
	[DataContract]
	public class SearchSpreadGroupsResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public SpreadGroupsSearchResultsDto Result { get; set; }

		// Marked as ProtoMember to avoid conflicts with derived classes
		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		/// <summary>
		/// Numbered 1001, after ErrorMessages; both lists start empty, so an instance with no
		/// messages never holds null.
		/// </summary>
		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
