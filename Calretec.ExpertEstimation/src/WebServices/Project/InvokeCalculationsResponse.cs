/*
 * Message-only response that overrides the inherited error and info lists under protobuf tags 1000
 * and 1001.
 */
using System.Collections.Generic;

using System.Runtime.Serialization;
using ProtoBuf;

using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Project
{
	[DataContract]
	[ProtoContract]
	public class InvokeCalculationsResponse : ResponseBase
	{
		/// <summary>
		/// There is no initializer here, so both lists are null until assigned, and they stay null
		/// after deserializing a payload that carried no messages.
		/// </summary>
		[DataMember]
		[ProtoMember(1000)]
		public override System.Collections.Generic.List<Dtos.ResponseMessage> ErrorMessages { get; set; }

		[DataMember]
		[ProtoMember(1001)]
		public override System.Collections.Generic.List<Dtos.ResponseMessage> InfoMessages { get; set; }
	}
}
