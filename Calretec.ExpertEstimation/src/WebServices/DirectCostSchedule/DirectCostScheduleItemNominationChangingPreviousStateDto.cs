/*
 * Snapshot of an item's nomination settings taken before an update, so the update can be reverted;
 * it is the previous-state element of the nominations update response. Protobuf tags 1 to 9 fix
 * the wire layout, so renumbering them breaks data already stored or in flight.
 */
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.CostSchedule;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class DirectCostScheduleItemNominationChangingPreviousStateDto : PreviousStateDtoBase
{
	[ProtoMember(1)]
	[DataMember]
	public NominationType NominationType    { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public decimal         NominationValue    { get; set; }
	[ProtoMember(3)]
	[DataMember]
	public decimal?        LockedSellRate     { get; set; }
	[ProtoMember(4)]
	[DataMember]
	public bool           ReceivesOverhead   { get; set; }
	[ProtoMember(5)]
	[DataMember]
	public bool           ReceivesMargin     { get; set; }
	[ProtoMember(6)]
	[DataMember]
	public bool           ReceivesPreAdjustments     { get; set; }
	[ProtoMember(7)]
	[DataMember]
	public bool           ReceivesPostAdjustments    { get; set; }
	/// <summary>
	/// The request DTO calls this flag ReceivesHidden and gives it a different tag, so values must
	/// be mapped by property, not by tag.
	/// </summary>
	[ProtoMember(8)]
	[DataMember]
	public bool           ReceivesHiddenItem { get; set; }
	[ProtoMember(9)]
	[DataMember]
	public string         ZeroSellText       { get; set; }
}
