/*
 * Records an item's reinsert model together with its formula state from before a prorata formula
 * change; instances of this type are what the formula restore DTO holds as PreviousState.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.Shared;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

[ProtoContract]
[DataContract]
public class DirectCostScheduleItemPreviousStateForFormulaProrataDto : PreviousStateDtoBase
{
	protected DirectCostScheduleItemPreviousStateForFormulaProrataDto()
	{
	}

	/// <summary>
	/// Id takes its value from originalCostScheduleItem.Id, so passing a null item throws
	/// NullReferenceException; only the protected constructor avoids this.
	/// </summary>
	public DirectCostScheduleItemPreviousStateForFormulaProrataDto(
		DirectCostScheduleItemReInsertModel originalCostScheduleItem,
		CostScheduleItemFormulaChangingPreviousStateDto previousFormulaState)
	{
		OriginalCostScheduleItem = originalCostScheduleItem;
		PreviousFormulaState = previousFormulaState;
		Id                   = originalCostScheduleItem.Id;
	}

	[ProtoMember(1)]
	[DataMember]
	public DirectCostScheduleItemReInsertModel OriginalCostScheduleItem { get; set; }
	[ProtoMember(2)]
	[DataMember]
	public CostScheduleItemFormulaChangingPreviousStateDto PreviousFormulaState { get; set; }
}
