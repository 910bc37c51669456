/*
 * Bit-flag set naming the editable fields of an overhead cost schedule item, one power of two per
 * field from 1 up to 16777216 (2^24), with None as 0. Members carry a display text, alternative
 * names, replace support, exclusion from special paste and edition support, and ItemState also
 * gets a default value. The type is marked for data-contract serialization.
 */
namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
	using ProtoBuf;
	using System;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	using Attributes;
	using Enums;
	using FeatureToggling;




	/// <summary>
	/// Values 1 to 512, LockedSellRate (4096) and ResourceName (32768) match
	/// DirectCostScheduleItemFields, and bit 64 is unassigned in both enums. Other shared names
	/// differ: Duration is 524288 here, and a numeric cast to the direct-cost enum turns that value
	/// into PercentageAllocated.
	/// </summary>
	[Flags]
	[DataContract]
	public enum OverheadCostScheduleItemFields
	{
		[SupportedInEditions( Editions.All)]
		[EnumMember]
		None = 0,

		[Description("Item Number")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[SupportsReplace]
		[Synonyms("Item Number", "Item #")]
		ItemNumber = 1,

		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[SupportsReplace]
		Description = 2,

		/// <summary>
		/// Has a different display text from the same member in DirectCostScheduleItemFields and
		/// lists no Synonyms.
		/// </summary>
		[Description("Exclude from Project")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		ExcludedFromProject = 4,
				
		[ExcludeFromSpecialPaste]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		ResourceId = 8,

		[Synonyms("Quantity", "Qty")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		Quantity = 16,

		[SupportsReplace]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		Unit = 32,


		/// <summary>
		/// As in the direct-cost enum, the attribute names CostScheduleItemState.Unfinished as this
		/// field's default.
		/// </summary>
		[DefaultEnumValue(typeof(CostScheduleItemState), CostScheduleItemState.Unfinished)]
		[Description( "Item State" )]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		ItemState = 128,

		[Description("Item Type")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		ItemType = 256,




		[SupportedInEditions( Editions.All )]
		[EnumMember]
		Formula = 512,

		/// <summary>
		/// ItemWeighting through AllocatedTo (1024 to 16384) all carry ExcludeFromSpecialPaste.
		/// </summary>
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[ExcludeFromSpecialPaste]
		ItemWeighting = 1024,

		[Description("Total Percentage Allocated")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[ExcludeFromSpecialPaste]
		TotalPercentageAllocated = 2048,

		[Description("Locked Sell Rate")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[ExcludeFromSpecialPaste]
		LockedSellRate = 4096,

		[Description("Percentage Allocated")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[ExcludeFromSpecialPaste]
		PercentageAllocated = 8192,

		[Description("Allocated To")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[ExcludeFromSpecialPaste]
		AllocatedTo = 16384,

		[Description("Resource Name")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[Synonyms("Resource Name", "Res Name")]
		ResourceName = 32768,

		[Description("Estimated Quantity")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		EstimatedQuantity = 65536,

		[Description("User Colum Value")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[ExcludeFromSpecialPaste]
		UserColumnValue = 131072,


		[Description("Duration Type")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		DurationType = 262144,

		[Description( "Duration" )]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		Duration = 524288,


		[Description("Insert A Page Break Above This Item On Reports")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[ExcludeFromSpecialPaste]
		HasPreceedingPageBreak = 1048576,

		[Description("Anticipated Rate")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		AnticipatedRate = 2097152,

		[Description("Anticipated Total")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		AnticipatedTotal = 4194304,

		[Description("Resource Name (Cost Estimate)")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[Synonyms("Resource Name (Cost Estimate)", "Res Name (CE)")]
		ResourceNameAsCostEstimate = 8388608,

        /// <summary>
        /// This is the highest member. Unlike the direct-cost enum, this type has no
        /// NominationType, NominationValue, ProvisionalSum, MatrixItemIdentifier or IsHidden
        /// members.
        /// </summary>
        [Description("Estimate Represents")]
        [SupportedInEditions(Editions.All)]
        [EnumMember]
        [Synonyms("Represents")]
        EstimateRepresents = 16777216,




	}
}
