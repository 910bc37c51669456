/*
 * Request to change an item's nomination: its type and value, an optional locked sell rate, which
 * adjustments it receives, and its zero-sell text. Its tags do not line up with the previous-state
 * DTO's tags, so converting between the two must go by property.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class UpdateDirectCostScheduleItemNominationRequestDto
{
	[ProtoMember(1)]
	[DataMember]
	public Guid Id                           { get; set; }
	/// <summary>
	/// Nullable, so a request may leave out the line; the previous-state snapshot has no line field
	/// at all.
	/// </summary>
	[ProtoMember(2)]
	[DataMember]
	public int?  LineNumber                   { get; set; }
	[ProtoMember(3)]
	[DataMember]
	public NominationType NominationType           { get; set; }
	[ProtoMember(4)]
	[DataMember]
	public decimal         NominationValue           { get; set; }
	[ProtoMember(5)]
	[DataMember]
	public decimal?        LockedSellRate            { get; set; }
	[ProtoMember(6)]
	[DataMember]
	public bool           ReceivesOverhead          { get; set; }
	[ProtoMember(7)]
	[DataMember]
	public bool           ReceivesMargin            { get; set; }
	[ProtoMember(8)]
	[DataMember]
	public bool           ReceivesPreAdjustments    { get; set; }
	[ProtoMember(9)]
	[DataMember]
	public bool           ReceivesPostAdjustments   { get; set; }
	/// <summary>
	/// The previous-state snapshot has no matching flag, so reverting cannot restore this value
	/// from it.
	/// </summary>
	[ProtoMember(10)]
	[DataMember]
	public bool           ReceivesRiskAndOpportunities { get; set; }
	[ProtoMember(11)]
	[DataMember]
	public bool           ReceivesHidden            { get; set; }

	[ProtoMember(12)]
	[DataMember]
	public string        ZeroSellText              { get; set; }
}
