/*
 * Message-only response: it adds no data of its own and only overrides the inherited error and
 * info lists so both serializers can write them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.Project
{
	[DataContract]
	[ProtoContract]
	public class CalculateExternalProjectResourcesResponse : ResponseBase
	{
		/// <summary>
		/// Each list starts empty, so callers can add messages without a null check.
		/// </summary>
		[DataMember]
		[ProtoMember(1000)]
		public override List<Dtos.ResponseMessage> ErrorMessages { get; set; } = new List<Dtos.ResponseMessage>();

		[DataMember]
		[ProtoMember(1001)]
		public override List<Dtos.ResponseMessage> InfoMessages { get; set; } = new List<Dtos.ResponseMessage>();
	}
}
