using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.CodeSet
{
	/// <summary>
	/// The update reference request
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class UpdateCodeSetReferenceRequest : IRequest, IRequestResponse
	{
		/// <summary>
		/// The reference update requests
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public List<UpdateCodeSetReferenceRequestDto> UpdateReferenceRequests { get; set; } = new List<UpdateCodeSetReferenceRequestDto>();
	}
}
