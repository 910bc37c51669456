/*
 * Request to set an item's highlight colour; the colour is sent as a SerializableColor so it can
 * cross the wire under tag 2.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Dtos.Formatting;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleItemHighlightRequestDto
{
	[ProtoMember(1)]
	[DataMember]
	public Guid              Id        { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public SerializableColor Highlight { get; set; }
}
