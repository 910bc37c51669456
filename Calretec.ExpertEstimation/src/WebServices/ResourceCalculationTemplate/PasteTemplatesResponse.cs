/*
 * Response to a template paste that returns only error and info message lists, tagged 1000 and
 * 1001 like the other ResponseBase types.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Shared;
using ProtoBuf;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.ResourceCalculationTemplate
{

	[DataContract]
	[ProtoContract]
	public class PasteTemplatesResponse : ResponseBase
	{
		/// <summary>
		/// The empty defaults let callers append messages directly after construction.
		/// </summary>
		[DataMember]
		[ProtoMember(1000)]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new();

		[DataMember]
		[ProtoMember(1001)]
		public override List<ResponseMessage> InfoMessages { get; set; } = new();
	}
}
