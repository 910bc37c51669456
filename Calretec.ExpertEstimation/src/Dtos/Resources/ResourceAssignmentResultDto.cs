/*
 * Serializable record of one resource assignment: the resource id, the item id, and its
 * ResourceAssignmentLocation value.
 */
using Calretec.ExpertEstimation.Enums.Resources;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.Resources
{
	[ProtoContract]
	[DataContract]
	public class ResourceAssignmentResultDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid ResourceId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public Guid ItemId { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public ResourceAssignmentLocation Location { get; set; }
	}
}
