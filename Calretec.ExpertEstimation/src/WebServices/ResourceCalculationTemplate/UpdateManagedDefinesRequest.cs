/*
 * Pairs a template id with a ManagedDefineListDto. The list object has no default, so one that is
 * not sent arrives as null.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate
{
	[ProtoContract]
	[DataContract]
	public class UpdateManagedDefinesRequest : IRequest, IRequestResponse
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid TemplateId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public ManagedDefineListDto UpdatedManagedDefines { get; set; }
	}
}
