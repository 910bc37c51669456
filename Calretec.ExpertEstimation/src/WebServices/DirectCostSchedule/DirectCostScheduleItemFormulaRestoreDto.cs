/*
 * Pairs an item's reinsert model with its formula-prorata previous state so a formula change can
 * be undone. The public constructor keys the record by the item's id, and the two members travel
 * under protobuf tags 1 and 2.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class DirectCostScheduleItemFormulaRestoreDto : PreviousStateDtoBase
{
	protected DirectCostScheduleItemFormulaRestoreDto()
	{			
	}

	/// <summary>
	/// Reads originalCostScheduleItem.Id, so a null item throws NullReferenceException here. The
	/// protected constructor is the only one that skips this.
	/// </summary>
	public DirectCostScheduleItemFormulaRestoreDto(DirectCostScheduleItemReInsertModel originalCostScheduleItem, DirectCostScheduleItemPreviousStateForFormulaProrataDto previousState)
	{
		OriginalCostScheduleItem = originalCostScheduleItem;
		PreviousState            = previousState;
		Id                       = originalCostScheduleItem.Id;
	}
		
	[ProtoMember(1)]
	[DataMember]
	public DirectCostScheduleItemReInsertModel OriginalCostScheduleItem { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public DirectCostScheduleItemPreviousStateForFormulaProrataDto PreviousState { get; set; }
}
