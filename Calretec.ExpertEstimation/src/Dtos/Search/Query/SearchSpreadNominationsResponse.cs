/*
 * Search response whose Result, field 1, is a SpreadNominationsSearchResultsDto, alongside
 * overridden ResponseBase error and info lists.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search.Query
{
	[ProtoContract]
	[DataContract]
	public class SearchSpreadNominationsResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public SpreadNominationsSearchResultsDto Result { get; set; }

		// Marked as ProtoMember to avoid conflicts with derived classes
		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		/// <summary>
		/// Paired with ErrorMessages at 1000; both initialize empty, so readers of a message-free
		/// response get empty lists.
		/// </summary>
		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
