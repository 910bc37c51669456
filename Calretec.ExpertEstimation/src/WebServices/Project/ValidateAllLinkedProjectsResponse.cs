/*
 * Message-only response that overrides the inherited error and info lists, giving them protobuf
 * tags and DataContract membership.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

using Calretec.ExpertEstimation.WebServices.Shared;


namespace Calretec.ExpertEstimation.WebServices.Project
{
	[DataContract]
	[ProtoContract]
	public class ValidateAllLinkedProjectsResponse : ResponseBase
	{
		[DataMember]
		[ProtoMember(1000)]
		public override System.Collections.Generic.List<Dtos.ResponseMessage> ErrorMessages { get; set; } = new System.Collections.Generic.List<Dtos.ResponseMessage>();

		/// <summary>
		/// protobuf-net adds incoming items to the list already present, which here is the fresh
		/// empty one from the initializer, so the result holds only the received messages.
		/// </summary>
		[DataMember]
		[ProtoMember(1001)]
		public override System.Collections.Generic.List<Dtos.ResponseMessage> InfoMessages { get; set; } = new List<Dtos.ResponseMessage>();
	}
}
