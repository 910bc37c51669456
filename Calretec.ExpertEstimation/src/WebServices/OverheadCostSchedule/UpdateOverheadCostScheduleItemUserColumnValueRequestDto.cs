/*
 * Writes a string Value into the user column ColumnId of item Id; both Guids are needed to locate
 * the cell.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.OverheadCostSchedule
{
    [DataContract]
    [ProtoBuf.ProtoContract]
	public class UpdateOverheadCostScheduleItemUserColumnValueRequestDto
	{
		[DataMember]
		[ProtoBuf.ProtoMember(1)]
		public Guid Id { get; set; }

		[DataMember]
		[ProtoBuf.ProtoMember(2)]
		public Guid ColumnId { get; set; }

		[DataMember]
		[ProtoBuf.ProtoMember(3)]
		public string Value { get; set; }
	}
}
