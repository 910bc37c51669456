/*
 * Returns policy definitions together with the error and info message lists that it overrides from
 * ResponseBase.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectPolicies.Query
{
	[ProtoContract, DataContract]
	public class GetServerPolicyDefinitionsResponse : ResponseBase
	{
		/// <summary>
		/// Field 1 holds the payload, and it starts as an empty list rather than null.
		/// </summary>
		[ProtoMember(1), DataMember]
		public List<PolicyDefinitionDto> PolicyDefinitions { get; set; } = new List<PolicyDefinitionDto>();

		/// <summary>
		/// The message lists sit at 1000 and 1001, well clear of the payload numbers, and they also
		/// start empty.
		/// </summary>
		[ProtoMember(1000), DataMember]
		public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

		[ProtoMember(1001), DataMember]
		public override List<ResponseMessage> InfoMessages { get ; set; } = new List<ResponseMessage>();
	}
}
