/*
 * Message-only response that overrides the inherited error and info lists so that both
 * DataContract and protobuf-net serialize them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Project
{
	[DataContract]
	[ProtoContract]
	public class SetProjectLockedResponse : ResponseBase
	{
		/// <summary>
		/// Tags 1000 and 1001 match the other message-only responses, so the message fields sit in
		/// the same slots across these types.
		/// </summary>
		[DataMember]
		[ProtoMember(1000)]
		public override System.Collections.Generic.List<Dtos.ResponseMessage> ErrorMessages { get; set; } = new System.Collections.Generic.List<Dtos.ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override System.Collections.Generic.List<Dtos.ResponseMessage> InfoMessages { get; set; } = new List<Dtos.ResponseMessage>();
	}
}
