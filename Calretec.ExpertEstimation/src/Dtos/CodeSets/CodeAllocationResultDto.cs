/*
 * Reports one code's decimal amount per ResourceType; the three serialization attribute sets let
 * binary, protobuf-net and data-contract serializers all carry it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.CodeSets
{
	[Serializable]
	[ProtoContract]
	[DataContract]
	public class CodeAllocationResultDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid CodeId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public Dictionary<ResourceType, decimal> ResourceTypeAmount { get; set; } = new Dictionary<ResourceType, decimal>();
	}
}
