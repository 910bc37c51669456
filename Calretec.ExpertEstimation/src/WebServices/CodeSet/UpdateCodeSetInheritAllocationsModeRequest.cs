using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.WebServices.CodeSet
{
	/// <summary>
	/// The update inherit allocations mode request
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class UpdateCodeSetInheritAllocationsModeRequest : IRequest, IRequestResponse
	{
		/// <summary>
		/// The inherit allocations mode update requests
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public List<UpdateCodeSetInheritAllocationsModeRequestDto> UpdateInheritAllocationsModeRequests { get; set; } = new List<UpdateCodeSetInheritAllocationsModeRequestDto>();
	}
}
