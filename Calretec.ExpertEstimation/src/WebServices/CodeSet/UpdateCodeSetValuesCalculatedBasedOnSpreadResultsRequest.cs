using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.CodeSet
{
	/// <summary>
	/// The update values calculated based on spread results request
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class UpdateCodeSetValuesCalculatedBasedOnSpreadResultsRequest : IRequest, IRequestResponse
	{
		/// <summary>
		/// the values calculated based on spread results update request
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public List<UpdateCodeSetValuesCalculatedBasedOnSpreadResultsRequestDto> UpdateValuesCalculatedBasedOnSpreadResultsRequests { get; set; } = new List<UpdateCodeSetValuesCalculatedBasedOnSpreadResultsRequestDto>();
	}
}
