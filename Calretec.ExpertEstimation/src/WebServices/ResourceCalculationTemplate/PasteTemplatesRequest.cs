/*
 * Request bundling template paste requests with the new global defines that accompany them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate
{
	[ProtoContract]
	[DataContract]
	public class PasteTemplatesRequest : IRequest, IRequestResponse
	{
		/// <summary>
		/// Without OverwriteList, protobuf-net appends received items to the list the initializer
		/// created. Because that list starts empty, the result holds just the items that were sent.
		/// </summary>
		[ProtoMember(1)]
		[DataMember]
		public List<ResourceTemplatePasteRequest> PasteRequests { get; set; } = new List<ResourceTemplatePasteRequest>();

		[ProtoMember(2)]
		[DataMember]
		public List<GlobalDefinePasteRequestDto> NewGlobalDefines { get; set; } = new List<GlobalDefinePasteRequestDto>();
	}
}
