/*
 * Search response wrapping a ResourceCalculationTemplateCalculationSheetSearchResultsDto as field
 * 1, with overridden ResponseBase error and info message lists also serialized.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search.Query
{
	[ProtoContract]
	[DataContract]
	public class SearchResourceCalculationTemplateCalculationSheetsResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public ResourceCalculationTemplateCalculationSheetSearchResultsDto Result { get; set; }

		// Marked as ProtoMember to avoid conflicts with derived classes
		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		/// <summary>
		/// Takes field 1001 beside ErrorMessages; both lists begin empty, so callers can read or
		/// add without a null check.
		/// </summary>
		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
