/*
 * Carries a single unit, multiplier and comment together with an array of resource ids, marked for
 * both protobuf-net and DataContractSerializer.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using ProtoBuf;

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.WebServices.Resource
{
	[ProtoContract]
	[DataContract]
	public class AddResourceUnitsPerUnitRequestDto
	{
		[ProtoMember(1)]
		[DataMember]
		public string Unit { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public decimal UnitMultiplier { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public string Comment { get; set; }

		/// <summary>
		/// Defaults to an empty array, so under protobuf-net a request with no ids arrives empty
		/// rather than null.
		/// </summary>
		[ProtoMember(4, OverwriteList = true)]
		[DataMember]
		public Guid[] ResourceIds { get; set; } = Array.Empty<Guid>();
	}
}
