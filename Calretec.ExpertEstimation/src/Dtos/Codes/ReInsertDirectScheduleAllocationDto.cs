using System;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Dtos.Codes
{
	/// <summary>
	/// A removed allocation of a direct cost schedule item to a code, with its original id, so
	/// undo can put it back as it was.
	/// </summary>
	[ProtoContract]
	[DataContract]
	public class ReInsertDirectScheduleAllocationDto
	{
		[ProtoMember(1)]
		[DataMember]
		public Guid Id { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public Guid ScheduleItemId { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public decimal AllocatedPercentage { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public CodeAllocationType AllocationType { get; set; }
	}
}
