/*
 * Holds an item's reinsert model and its quantity state from before a prorata quantity change.
 * Unlike the formula variant it has no base class and no Id, which the quantity restore DTO
 * carries instead.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class DirectCostScheduleItemPreviousStateForQuantityProrataDto
{
	[ProtoMember(1)]
	[DataMember]
	public DirectCostScheduleItemReInsertModel OriginalCostScheduleItem { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public CostScheduleItemQuantityChangingPreviousStateDto PreviousQuantityState { get; set; }
}
