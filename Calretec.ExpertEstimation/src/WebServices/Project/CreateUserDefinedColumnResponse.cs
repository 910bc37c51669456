/*
 * Response returning the Guid of a created column alongside the inherited error and info lists,
 * all tagged for DataContract and protobuf-net.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Project
{
	[DataContract]
	[ProtoContract]
	public sealed class CreateUserDefinedColumnResponse : ResponseBase
	{
		/// <summary>
		/// Guid is a value type, so this reads as Guid.Empty unless the handler assigns it.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public System.Guid Id { get; set; }

		/// <summary>
		/// The message lists use tags 1001 and 1002, so any new data member needs a number not
		/// already taken by Id or by these.
		/// </summary>
		[DataMember]
		[ProtoMember(1001)]
		public override System.Collections.Generic.List<Dtos.ResponseMessage> ErrorMessages { get; set; } = new System.Collections.Generic.List<Dtos.ResponseMessage>();

		[DataMember]
		[ProtoMember(1002)]
		public override System.Collections.Generic.List<Dtos.ResponseMessage> InfoMessages { get; set; } = new List<Dtos.ResponseMessage>();
	}
}
