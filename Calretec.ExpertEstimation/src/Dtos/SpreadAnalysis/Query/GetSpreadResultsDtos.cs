/*
 * Pairs an empty request for spread results with a response that carries one SpreadingResultsDto
 * and the inherited error and info message lists. The message lists use tags 1000 and 1001,
 * leaving tag 1 for the results.
 */
using System.Collections.Generic;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Spread;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.SpreadAnalysis.Query
{
    [ProtoContract]
	[DataContract]
	public class GetSpreadResultsRequest : IRequest, IRequestResponse
	{
	}
	
	[ProtoContract]
	[DataContract]
	public class GetSpreadResultsResponse : ResponseBase
	{
		/// <summary>
		/// Has no initializer, so SpreadResults stays null unless the handler assigns it.
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public SpreadingResultsDto SpreadResults { get; set; }

		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();
		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
