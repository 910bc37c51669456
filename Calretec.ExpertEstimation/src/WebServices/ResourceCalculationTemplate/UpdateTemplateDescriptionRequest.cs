/*
 * Batches description updates as a list of UpdateTemplateDescriptionRequestDto items, so one
 * request can carry several updates. Order and duplicates are kept as sent.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate
{
	[ProtoContract]
	[DataContract]
	public class UpdateTemplateDescriptionRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public List<UpdateTemplateDescriptionRequestDto> DescriptionUpdateRequests { get; set; } = new List<UpdateTemplateDescriptionRequestDto>();

	}
}
