using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.CodeSet
{
	/// <summary>
	/// The update description request
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class UpdateCodeSetDescriptionRequest : IRequest, IRequestResponse
	{
		/// <summary>
		/// The description update requests
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public List<UpdateCodeSetDescriptionRequestDto> UpdateDescriptionRequests { get; set; } = new List<UpdateCodeSetDescriptionRequestDto>();
	}
}
