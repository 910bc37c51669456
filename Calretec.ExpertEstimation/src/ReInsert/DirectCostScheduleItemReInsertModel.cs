/*
 * Adds the fields that only a direct cost item carries: nomination, provisional sum, matrix link,
 * hidden flag, zero-sell text and the flags for which spreads it receives. protobuf-net writes
 * them inside the sub-message that tag 10001 on the base announces.
 */
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ReInsert
{
	[DataContract(Name = "DirectCostScheduleItemReInsertModel", Namespace = "http://estimation-vendor.example/ExpertEstimation")]
	[Serializable]
	[ProtoContract]
	public class DirectCostScheduleItemReInsertModel : CostScheduleItemReInsertModel
	{
		/// <summary>
		/// Tags 1 to 12 are scoped to this subtype's sub-message, so they do not clash with the
		/// base tags 101 to 136. Keep them fixed once data exists, since stored payloads depend on
		/// them.
		/// </summary>
		[DataMember]
		[ProtoMember(1)]
		public decimal? ProvisionalSum { get; set; }
		[DataMember]
		[ProtoMember(2)]
		public NominationType NominationType { get; set; }
		[DataMember]
		[ProtoMember(3)]
		public decimal NominationValue { get; set; }
		[DataMember]
		[ProtoMember(4)]
		public MatrixItemIdentifier MatrixItemIdentifier { get; set; }
		[DataMember]
		[ProtoMember(5)]
		public bool IsHidden { get; set; }
		[DataMember]
		[ProtoMember(6)]
		public bool ReceivesOverheadSpread { get; set; }
		[DataMember]
		[ProtoMember(7)]
		public bool ReceivesMarginSpread { get; set; }
		[DataMember]
		[ProtoMember(8)]
		public bool ReceivesPreAdjustmentSpread { get; set; }
		[DataMember]
		[ProtoMember(9)]
		public bool ReceivesPostAdjustmentSpread { get; set; }
		[DataMember]
		[ProtoMember(10)]
		public bool ReceivesHiddenItemSpread { get; set; }
		[DataMember]
		[ProtoMember(11)]
		public bool ReceivesRiskAndOpportunites { get; set; }
		[DataMember]
		[ProtoMember(12)]
		public string ZeroSellText { get; set; }
	}
}
