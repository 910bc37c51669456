/*
 * Serializable description of a clash with an existing resource. It gives that resource's id and
 * name, a difference text for the new side and for the existing side, and whether a quote locks
 * it.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources
{
	[ProtoContract]
	[DataContract]
	public class ResourceConflictDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid ExistingResourceId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public string ResourceName { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public string NewResourceDifferences { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public string ExistingResourceDifferences { get; set; }

		[ProtoMember(5)]
		[DataMember]
		public bool IsLockedByQuote { get; set; }
	}
}
