/*
 * One unit-per-unit entry with an id, a unit string, a decimal multiplier and a comment. The
 * Resource request DTOs nest it as dictionary values, and ResourceDto holds a list of them.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.WebServices.Resource
{
	[ProtoContract]
	[DataContract]
	[Serializable]
	public class UnitPerUnitDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid Id { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public string Unit { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public decimal UnitMultiplier { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public string Comment { get; set; }
	}
}
