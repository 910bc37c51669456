using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.CodeSet
{
	/// <summary>
	/// The request class for the UpdateSetName web service method
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class UpdateCodeSetNameRequest : IRequest, IRequestResponse
	{
		/// <summary>
		/// The name update requests
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public List<UpdateCodeSetNameRequestDto> UpdateNameRequests { get; set; } = new List<UpdateCodeSetNameRequestDto>();
	}
}
