/*
 * Carries a list of calculation template reinsert models. The list starts empty and, lacking
 * OverwriteList, protobuf-net appends incoming items to it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate
{
	[ProtoContract]
	[DataContract]
	public class ReinsertResourceCalculationTemplatesRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public List<ResourceCalculationTemplateReinsertModel> CalculationTemplatesToReinsert { get; set; } = new List<ResourceCalculationTemplateReinsertModel>();
	}
}
