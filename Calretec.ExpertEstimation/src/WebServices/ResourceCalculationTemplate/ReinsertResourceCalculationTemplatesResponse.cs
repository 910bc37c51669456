/*
 * Response returning the resource calculation templates that were reinserted, plus error and info
 * message lists.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ResourceCalculationTemplates;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate
{
	[DataContract]
	[ProtoContract]
	public class ReinsertResourceCalculationTemplatesResponse : ResponseBase
	{
		/// <summary>
		/// The payload uses tag 1 and the message lists keep 1000 and 1001. New payload fields
		/// numbered below 1000 stay clear of them.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public List<ResourceCalculationTemplateDto> ReinsertedCalculationTemplates { get; set; } = new();

		/// <summary>
		/// The list starts empty when built normally. DataContractSerializer skips the initializer,
		/// so an absent list is null under that serializer.
		/// </summary>
		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new();
	}
}
