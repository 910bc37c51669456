/*
 * Serializable pair of a child resource id and a nullable quantity, sent as protobuf fields 1 and
 * 2.
 */
using ProtoBuf;
using System.Runtime.Serialization;
using System;

namespace Calretec.ExpertEstimation.Dtos.Resources
{
	[ProtoContract]
	[DataContract]
	public class ChildResourceSummaryDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid ChildResourceId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public decimal? Quantity { get; set; }
	}
}
