/*
 * Request to set one cell: the item Id and the user column's ColumnId together pick the cell, and
 * Value carries its text.
 */
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleItemUserColumnValueRequestDto
{
	[ProtoMember(1)]
	[DataMember]
	public Guid   Id       { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public Guid   ColumnId { get; set; }
	[ProtoMember(3)]
	[DataMember]
	public string Value    { get; set; }
}
