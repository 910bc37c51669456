/*
 * Serializable record pairing a resource's id and name with a CostEstimateCalculationMode value,
 * carried as protobuf fields 1 to 3.
 */
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources
{
	[ProtoContract]
	[DataContract]
	public class GroupResourceEstimateModeDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid ResourceId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public string ResourceName { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public CostEstimateCalculationMode EstimateMode { get; set; }
	}
}
