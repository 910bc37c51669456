/*
 * Carries the resource Guids allocated to one code, the same list CodeDto holds in
 * AllocatedResourceIds, replaced rather than appended on merge.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Codes
{
	[ProtoContract]
	[DataContract]
	public class ResourceCodeAllocationDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid CodeId { get; set; }

		[ProtoMember(2, OverwriteList = true)]
		[DataMember]
		public List<Guid> AllocatedResourceIds { get; set; } = new List<Guid>();
	}
}
