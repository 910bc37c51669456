/*
 * Search response carrying a ResourceCalculationSheetManagedDefineSearchResultsDto as protobuf
 * field 1, along with error and info message lists overridden from ResponseBase.
 */
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Search.Query
{
	[ProtoContract]
	[DataContract]
	public class SearchResourceCalculationSheetManagedDefinesResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public ResourceCalculationSheetManagedDefineSearchResultsDto Result { get; set; }

		// Marked as ProtoMember to avoid conflicts with derived classes
		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		/// <summary>
		/// Numbered next to ErrorMessages; each list starts empty, so a response with no messages
		/// gives empty lists, not null.
		/// </summary>
		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
