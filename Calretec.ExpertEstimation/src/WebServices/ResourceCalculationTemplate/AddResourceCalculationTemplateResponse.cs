/*
 * Response that returns NewTemplate under tag 1, along with error and info message lists that
 * override ResponseBase members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate
{
	[ProtoContract]
	[DataContract]
	public class AddResourceCalculationTemplateResponse : ResponseBase
	{
		[ProtoMember(1)]
		[DataMember]
		public ResourceCalculationTemplateDto NewTemplate { get; set; }

		/// <summary>
		/// These overrides carry the message lists at tags 1000 and 1001, well apart from the
		/// payload's tag 1, and both start as empty lists.
		/// </summary>
		[ProtoMember(1000)]
		[DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[ProtoMember(1001)]
		[DataMember]
		public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
	}
}
