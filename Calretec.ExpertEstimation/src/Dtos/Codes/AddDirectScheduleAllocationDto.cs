using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Codes
{
	/// <summary>
	/// One new allocation of a direct cost schedule item to a code: the share allocated and how it
	/// is measured.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class AddDirectScheduleAllocationDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid ScheduleItemId { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public decimal AllocatedPercentage { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public CodeAllocationType AllocationType { get; set; }
	}
}
