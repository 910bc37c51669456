/*
 * Batches name updates as a list of UpdateTemplateNameRequestDto items. The list starts empty and
 * keeps items in the order sent, duplicates included.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate
{
	[ProtoContract]
	[DataContract]
	public class UpdateTemplateNameRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public List<UpdateTemplateNameRequestDto> NameUpdateRequests { get; set; } = new List<UpdateTemplateNameRequestDto>();

	}
}
