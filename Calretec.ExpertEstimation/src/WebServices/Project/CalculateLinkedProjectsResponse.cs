/*
 * Message-only response that overrides the inherited error and info lists so DataContract and
 * protobuf-net can serialize them under fixed tags.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using ProtoBuf;

using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Project
{
	[DataContract]
	[ProtoContract]
	public class CalculateLinkedProjectsResponse : ResponseBase
	{
		/// <summary>
		/// Tag 1000 is this list's identity on the protobuf wire; changing it stops existing
		/// payloads from mapping here.
		/// </summary>
		[DataMember]
		[ProtoMember(1000)]
		public override System.Collections.Generic.List<Dtos.ResponseMessage> ErrorMessages { get; set; } = new System.Collections.Generic.List<Dtos.ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override System.Collections.Generic.List<Dtos.ResponseMessage> InfoMessages { get; set; } = new List<Dtos.ResponseMessage>();
	}
}
