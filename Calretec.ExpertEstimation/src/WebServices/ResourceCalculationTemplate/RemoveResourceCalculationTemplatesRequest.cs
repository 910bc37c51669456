/*
 * Lists template ids to remove. A List allows the same id twice, unlike the dictionary-keyed
 * requests, so duplicates are not excluded here.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate
{
	[ProtoContract]
	[DataContract]
	public class RemoveResourceCalculationTemplatesRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public List<Guid> TemplateIdsToRemove { get; set; } = new List<Guid>();
	}
}
