/*
 * Removal response that extends DeleteResponse with a list of resource calculation template
 * reinsert models.
 */
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate
{
	[DataContract]
	[ProtoContract]
	public class RemoveResourceCalculationTemplatesResponse : DeleteResponse
	{
		/// <summary>
		/// OverwriteList makes decoded entries replace the initial empty list rather than add to
		/// it.
		/// </summary>
		[DataMember]
		[ProtoMember(1, OverwriteList = true)]
		public List<ResourceCalculationTemplateReinsertModel> ReInsertModels { get; set; } = new();
	}
}
