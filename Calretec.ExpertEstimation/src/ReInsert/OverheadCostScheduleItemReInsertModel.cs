/*
 * Marks a cost schedule item as overhead; it adds no fields and relies on the base's ProtoInclude
 * tag 10002 to be recognised.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Calretec.ExpertEstimation.ReInsert
{
	[DataContract(Name = "OverheadCostScheduleItemReInsert", Namespace = "http://estimation-vendor.example/ExpertEstimation")]
	[Serializable]
	[ProtoContract]
	public class OverheadCostScheduleItemReInsertModel : CostScheduleItemReInsertModel
	{
	}
}
