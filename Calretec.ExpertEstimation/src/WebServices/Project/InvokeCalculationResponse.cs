/*
 * Message-only response that overrides the inherited error and info lists, giving them protobuf
 * tags 1000 and 1001 and DataContract membership.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Project
{
	[DataContract]
	[ProtoContract]
	public class InvokeCalculationResponse : ResponseBase
	{
		/// <summary>
		/// Starts as an empty list, so a response with no errors sends nothing for this tag, and a
		/// reader using this type still gets an empty list.
		/// </summary>
		[DataMember]
		[ProtoMember(1000)]
		public override System.Collections.Generic.List<Dtos.ResponseMessage> ErrorMessages { get; set; } = new System.Collections.Generic.List<Dtos.ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override System.Collections.Generic.List<Dtos.ResponseMessage> InfoMessages { get; set; } = new List<Dtos.ResponseMessage>();
	}
}
