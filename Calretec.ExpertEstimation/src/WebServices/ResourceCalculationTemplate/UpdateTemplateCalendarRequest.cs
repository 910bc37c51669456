/*
 * Pairs a template id with an UpdateTemplateCalendarRequestDto. Like the other single-template
 * update requests, the id travels at tag 1 and the payload at tag 2.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate
{
	[ProtoContract]
	[DataContract]
	public class UpdateTemplateCalendarRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid TemplateId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public UpdateTemplateCalendarRequestDto UpdatedTemplateCalendar { get; set; }
	}
}
