/*
 * Message holding one direct cost schedule item's values: id, texts, quantity and unit, state and
 * type, formula, nomination settings, rates and a MatrixItemIdentifier. Unlike the query messages
 * beside it, it implements no interface. Each property has a fixed protobuf tag from 1 to 16.
 */
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
	[ProtoContract]
	[DataContract]
	public class UpdateDirectCostScheduleItemRequest
	{
		[ProtoMember(1)]
		[DataMember]
		public DirectCostScheduleItemFields Fields { get; set; }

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
		/// Nullable, so an absent quantity stays distinct from a quantity of zero.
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

		[ProtoMember(12)]
		[DataMember]
		public NominationType NominationType { get; set; }

		/// <summary>
		/// Not nullable, unlike the rate fields below, so an unset value reads as 0.
		/// </summary>
		[ProtoMember(13)]
		[DataMember]
		public decimal NominationValue { get; set; }

		[ProtoMember(14)]
		[DataMember]
		public decimal? LockedSellRate { get; set; }

		/// <summary>
		/// Nullable like LockedSellRate, so "no provisional sum" and a sum of zero can be told
		/// apart.
		/// </summary>
		[ProtoMember(15)]
		[DataMember]
		public decimal? ProvisionalSum { get; set; }

		[ProtoMember(16)]
		[DataMember]
		public MatrixItemIdentifier MatrixItemIdentifier { get; set; }
	}
}
