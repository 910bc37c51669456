/*
 * Message holding one overhead cost schedule item's values under protobuf tags 1 to 12. It uses
 * the same property names as the direct item message at tags 1 to 11. It has no nomination,
 * provisional sum or matrix fields, and its LockedSellRate sits at tag 12 rather than 14.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
	[ProtoContract]
	[DataContract]
	public class UpdateOverheadCostScheduleItemRequest
	{
		[ProtoMember(1)]
		[DataMember]
		public OverheadCostScheduleItemFields Fields { get; set; }

		[ProtoMember(2)]
		[DataMember]
		public Guid Id { get; set; }

		[ProtoMember(3)]
		[DataMember]
		public string ResourceName { get; set; }

		[ProtoMember(4)]
		[DataMember]
		public string ItemNumber { get; set; }

		[ProtoMember(5)]
		[DataMember]
		public string Description { get; set; }

		[ProtoMember(6)]
		[DataMember]
		public bool ExcludedFromProject { get; set; }

		/// <summary>
		/// Nullable, so a missing quantity is distinct from zero.
		/// </summary>
		[ProtoMember(7)]
		[DataMember]
		public decimal? Quantity { get; set; }

		[ProtoMember(8)]
		[DataMember]
		public string Unit { get; set; }

		[ProtoMember(9)]
		[DataMember]
		public CostScheduleItemState ItemState { get; set; }

		[ProtoMember(10)]
		[DataMember]
		public CostScheduleItemType ItemType { get; set; }

		[ProtoMember(11)]
		[DataMember]
		public string Formula { get; set; }

		/// <summary>
		/// Nullable like Quantity, so an unset locked rate is not read as a rate of zero.
		/// </summary>
		[ProtoMember(12)]
		[DataMember]
		public decimal? LockedSellRate { get; set; }
	}
}
