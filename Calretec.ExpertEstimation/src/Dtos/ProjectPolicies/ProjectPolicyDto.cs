/*
 * Carries a policy definition id and name, using the same field numbers as PolicyDefinitionDto.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.ProjectPolicies
{
	[ProtoContract, DataContract]
	public class ProjectPolicyDto
	{
		public ProjectPolicyDto()
		{

		}

		[ProtoMember(1), DataMember]
		public Guid PolicyDefinitionId { get; set; }

		[ProtoMember(2), DataMember]
		public string PolicyName { get; set; }
	}
}
