/*
 * Maps a direct cost schedule item to and from a flat protobuf-net contract. Each public property
 * carries a fixed ProtoMember tag, and the full constructor fills every one of them. Two implicit
 * operators move data between the domain item and this type, converting the nested matrix
 * identifier and highlight colour through their own surrogate casts. The domain item is rebuilt
 * through its constructor, and its Id is set afterwards because that constructor takes no id. A
 * null on either side converts to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Serialization.Surrogates;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
	[ProtoContract]
	public class DirectCostScheduleItemSurrogate
	{
		/// <summary>
		/// Each value on the wire is identified by its tag number, not by its property name or
		/// position, so renumbering or reusing a tag breaks reading data already written with this
		/// contract.
		/// </summary>
		[ProtoMember(1)] public Guid Id { get; }
		[ProtoMember(3)] public string ItemNumber { get; }
		[ProtoMember(4)] public string Description { get; }
		[ProtoMember(5)] public string Formula { get; }
		[ProtoMember(6)] public decimal? Quantity { get; }
		[ProtoMember(7)] public Guid? ResourceId { get; }
		[ProtoMember(8)] public string Unit { get; }
		[ProtoMember(9)] public bool ExcludedFromProject { get; }
		[ProtoMember(10)] public CostScheduleItemType ItemType { get; }
		[ProtoMember(11)] public CostScheduleItemState ItemState { get; }
		[ProtoMember(12)] public decimal? LockedSellRate { get; }
		[ProtoMember(13)] public Guid CostEstimateId { get; }
		[ProtoMember(14)] public Guid ParentId { get; }
		[ProtoMember(15)] public Guid EffectiveParentId { get; }
		[ProtoMember(16)] public decimal? ProvisionalSum { get; }
		[ProtoMember(17)] public NominationType NominationType { get; }
		[ProtoMember(18)] public decimal NominationValue { get; }
		[ProtoMember(19)] public MatrixItemIdentifierSurrogate MatrixItemIdentifier { get; }
		[ProtoMember(20)] public CostScheduleItemWeighting ItemWeighting { get; }
		[ProtoMember(21)] public decimal? TotalPercentageAllocated { get; }
		/// <summary>
		/// Keyed by Guid with nullable amounts; the default constructor starts it empty, so it is
		/// not null on a surrogate built without arguments.
		/// </summary>
		[ProtoMember(22)] public Dictionary<Guid, decimal?> DirectCostScheduleAllocations { get; }
		[ProtoMember(23)] public decimal? EstimatedQuantity { get; }
		[ProtoMember(24)] public Dictionary<Guid, string> UserColumnValues { get; }
		[ProtoMember(25)] public DurationPeriodLength DurationType { get; }
		[ProtoMember(26)] public decimal? Duration { get; }
		/// <summary>
		/// Held as a surrogate because the domain value is a nullable WPF Color; the two
		/// conversions cast between them.
		/// </summary>
		[ProtoMember(27)] public NullableColorSurrogate Highlight { get; }
		[ProtoMember(28)] public bool Underline { get; }
		[ProtoMember(29)] public bool Italics { get; }
		[ProtoMember(30)] public bool Bold { get; }
		[ProtoMember(31)] public string ZeroSellText { get; }
		[ProtoMember(32)] public bool IsHidden { get; }
		[ProtoMember(33)] public bool ReceivesOverheadSpread { get; }
		[ProtoMember(34)] public bool ReceivesMarginSpread { get; }
		[ProtoMember(35)] public bool ReceivesPreAdjustmentSpread { get; }
		[ProtoMember(36)] public bool ReceivesPostAdjustmentSpread { get; }
		[ProtoMember(37)] public bool ReceivesRiskAndOpportunitiesSpread { get; }
		[ProtoMember(38)] public bool ReceivesHiddenItemSpread { get; }
		[ProtoMember(39)] public ApplyMarginToItemType ApplyToItemType { get; }
		[ProtoMember(40)] public MarginType MarginType { get; }
		[ProtoMember(41)] public decimal MarginValue { get; }
		[ProtoMember(42)] public bool IsQuoted { get; }
		[ProtoMember(43)] public bool HasPrecedingPageBreak { get; }
		/// <summary>
		/// Copied into a fresh array when built from a domain item, so the surrogate does not hold
		/// the entity's own collection.
		/// </summary>
		[ProtoMember(44)] public Guid[] LinkedItemNoteIds { get; }
		/// <summary>
		/// Tag 45 holds the type and tag 46 the value, but both constructors take the value before
		/// the type, so match positional arguments by parameter name, not by tag order.
		/// </summary>
		[ProtoMember(45)] public AnticipatedValueType AnticipatedValueType { get; }
		[ProtoMember(46)] public decimal? AnticipatedValue { get; }

		/// <summary>
		/// Gives the collections empty instances instead of null, so a surrogate created with no
		/// arguments can be read without null checks on them.
		/// </summary>
		public DirectCostScheduleItemSurrogate()
		{
			DirectCostScheduleAllocations = new Dictionary<Guid, decimal?>();
			UserColumnValues = new Dictionary<Guid, string>();
			LinkedItemNoteIds = Array.Empty<Guid>();
		}

		/// <summary>
		/// Assigns every argument as given, with no validation or copying, so null collections
		/// passed in stay null. Its parameter order differs from the domain constructor, which
		/// takes the linked note ids before the anticipated value, so check positions in both calls
		/// when adding a field.
		/// </summary>
		public DirectCostScheduleItemSurrogate(Guid id,
			string itemNumber,
			string description,
			string formula,
			decimal? quantity,
			Guid? resourceId,
			string unit,
			bool excludedFromProject,
			CostScheduleItemType itemType,
			CostScheduleItemState itemState,
			decimal? lockedSellRate,
			Guid costEstimateId,
			Guid parentId,
			Guid effectiveParentId,
			decimal? provisionalSum,
			NominationType nominationType,
			decimal nominationValue,
			MatrixItemIdentifierSurrogate matrixItemIdentifier,
			CostScheduleItemWeighting itemWeighting,
			decimal? totalPercentageAllocated,
			Dictionary<Guid, decimal?> directCostScheduleAllocations,
			decimal? estimatedQuantity,
			Dictionary<Guid, string> userColumnValues,
			DurationPeriodLength durationType,
			decimal? duration,
			decimal? anticipatedValue,
			AnticipatedValueType anticipatedValueType,
			NullableColorSurrogate highlight,
			bool underline,
			bool italics,
			bool bold,
			string zeroSellText,
			bool isHidden,
			bool receivesOverheadSpread,
			bool receivesMarginSpread,
			bool receivesPreAdjustmentSpread,
			bool receivesPostAdjustmentSpread,
			bool receivesRiskAndOpportunitiesSpread,
			bool receivesHiddenItemSpread,
			ApplyMarginToItemType applyToItemType,
			MarginType marginType,
			decimal marginValue,
			bool isQuoted,
			bool hasPrecedingPageBreak,
			Guid[] linkedItemNoteIds)
		{
			Id = id;
			ItemNumber = itemNumber;
			Description = description;
			Formula = formula;
			Quantity = quantity;
			ResourceId = resourceId;
			Unit = unit;
			ExcludedFromProject = excludedFromProject;
			ItemType = itemType;
			ItemState = itemState;
			LockedSellRate = lockedSellRate;
			CostEstimateId = costEstimateId;
			ParentId = parentId;
			EffectiveParentId = effectiveParentId;
			ProvisionalSum = provisionalSum;
			NominationType = nominationType;
			NominationValue = nominationValue;
			MatrixItemIdentifier = matrixItemIdentifier;
			ItemWeighting = itemWeighting;
			TotalPercentageAllocated = totalPercentageAllocated;
			DirectCostScheduleAllocations = directCostScheduleAllocations;
			EstimatedQuantity = estimatedQuantity;
			UserColumnValues = userColumnValues;
			DurationType = durationType;
			Duration = duration;
			AnticipatedValue = anticipatedValue;
			AnticipatedValueType = anticipatedValueType;

			Highlight = highlight;
			Underline = underline;
			Italics = italics;
			Bold = bold;
			ZeroSellText = zeroSellText;
			IsHidden = isHidden;
			ReceivesOverheadSpread = receivesOverheadSpread;
			ReceivesMarginSpread = receivesMarginSpread;
			ReceivesPreAdjustmentSpread = receivesPreAdjustmentSpread;
			ReceivesPostAdjustmentSpread = receivesPostAdjustmentSpread;
			ReceivesRiskAndOpportunitiesSpread = receivesRiskAndOpportunitiesSpread;
			ReceivesHiddenItemSpread = receivesHiddenItemSpread;
			ApplyToItemType = applyToItemType;
			MarginType = marginType;
			MarginValue = marginValue;

			IsQuoted = isQuoted;
			HasPrecedingPageBreak = hasPrecedingPageBreak;
			LinkedItemNoteIds = linkedItemNoteIds;
		}

		/// <summary>
		/// Converts a domain item for serialization and returns null for a null item.
		/// MatrixItemIdentifier and Highlight go through explicit surrogate casts, and the linked
		/// note ids are copied with ToArray.
		/// </summary>
		public static implicit operator DirectCostScheduleItemSurrogate(DirectCostScheduleItem value)
		{
			return value == null ? null : new DirectCostScheduleItemSurrogate(
				value.Id,
				value.ItemNumber,
				value.Description, value.Formula,
				value.Quantity,
				value.ResourceId,
				value.Unit,
				value.ExcludedFromProject,
				value.ItemType,
				value.ItemState,
				value.LockedSellRate,
				value.CostEstimateId,
				value.ParentId,
				value.EffectiveParentId,
				value.ProvisionalSum,
				value.NominationType,
				value.NominationValue,
				(MatrixItemIdentifierSurrogate)value.MatrixItemIdentifier,
				value.ItemWeighting,
				value.TotalPercentageAllocated,
				(Dictionary<Guid, decimal?>)value.DirectCostScheduleAllocations,
				value.EstimatedQuantity,
				value.UserColumnValues,
				value.DurationType,
				value.Duration,
				value.AnticipatedValue,
				value.AnticipatedValueType,
				(NullableColorSurrogate)value.Highlight,
				value.Underline,
				value.Italics,
				value.Bold,
				value.ZeroSellText,
				value.IsHidden,
				value.ReceivesOverheadSpread,
				value.ReceivesMarginSpread,
				value.ReceivesPreAdjustmentSpread,
				value.ReceivesPostAdjustmentSpread,
				value.ReceivesRiskAndOpportunitiesSpread,
				value.ReceivesHiddenItemSpread,
				value.ApplyToItemType,
				value.MarginType,
				value.MarginValue,
				value.IsQuoted,
				value.HasPrecedingPageBreak,
				value.LinkedItemNoteIds.ToArray());
		}

		/// <summary>
		/// Rebuilds the domain item from a deserialized surrogate and returns null for null. The Id
		/// is set in an object initializer because the domain constructor has no id parameter. The
		/// initializer runs after the constructor, so the restored Id replaces any value the
		/// constructor set.
		/// </summary>
		public static implicit operator DirectCostScheduleItem(DirectCostScheduleItemSurrogate value)
		{
			// Arguments follow the domain constructor's order. LinkedItemNoteIds comes right after
			// Duration here, unlike in the surrogate constructor, where it is last.
			return value == null ? null : new DirectCostScheduleItem(
				value.ItemNumber,
				value.Description,
				value.Formula,
				value.Quantity,
				value.ResourceId,
				value.Unit,
				value.ExcludedFromProject,
				value.ItemType,
				value.ItemState,
				value.LockedSellRate,
				value.CostEstimateId,
				value.ParentId,
				value.EffectiveParentId,
				value.ProvisionalSum,
				value.NominationType,
				value.NominationValue,
				(MatrixItemIdentifier)value.MatrixItemIdentifier,
				value.ItemWeighting,
				value.TotalPercentageAllocated,
				value.DirectCostScheduleAllocations,
				value.EstimatedQuantity,
				value.UserColumnValues,
				value.DurationType,
				value.Duration,
				value.LinkedItemNoteIds,
				value.AnticipatedValue,
				value.AnticipatedValueType,
				(Color?)value.Highlight,
				value.Underline,
				value.Italics,
				value.Bold,
				value.ZeroSellText,
				value.IsHidden,
				value.ReceivesOverheadSpread,
				value.ReceivesMarginSpread,
				value.ReceivesPreAdjustmentSpread,
				value.ReceivesPostAdjustmentSpread,
				value.ReceivesRiskAndOpportunitiesSpread,
				value.ReceivesHiddenItemSpread,
				value.ApplyToItemType,
				value.MarginType,
				value.MarginValue,
				value.IsQuoted,
				value.HasPrecedingPageBreak)
			{
				Id = value.Id
			};
		}
	}
}
