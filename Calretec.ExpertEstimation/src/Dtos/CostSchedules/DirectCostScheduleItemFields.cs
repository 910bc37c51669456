/*
 * Bit-flag set naming the editable fields of a direct cost schedule item, one power of two per
 * field from 1 up to 536870912 (2^29), with None as 0. Attributes on the members add a display
 * text, alternative names, replace support, exclusion from special paste and edition support, and
 * ItemState also gets a default value. The type is marked for data-contract serialization only and
 * carries no ProtoContract, unlike the code enums.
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
	/// No member has bit 64, so the values jump from Unit (32) to ItemState (128). With the int
	/// underlying type, 1073741824 (2^30) is the last positive single bit left above
	/// EstimateRepresents.
	/// </summary>
	[Flags]
	[DataContract]
	public enum DirectCostScheduleItemFields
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

		/// <summary>
		/// Carries no Description attribute, unlike ItemNumber just above it.
		/// </summary>
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[SupportsReplace]
		Description = 2,

		[Description("Excluded")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[Synonyms("IsExcluded")]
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
		/// The attribute names CostScheduleItemState.Unfinished as the default value for this
		/// field.
		/// </summary>
		[DefaultEnumValue(typeof(CostScheduleItemState), CostScheduleItemState.Unfinished)]
		[Description("Item State")]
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
		/// NominationType (1024) through LockedSellRate (4096) all carry ExcludeFromSpecialPaste.
		/// </summary>
		[Description("Nomination Type")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[ExcludeFromSpecialPaste]
		NominationType = 1024,

		[Description("Nomination Value")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[ExcludeFromSpecialPaste]
		NominationValue = 2048,

		[Description("Locked Sell Rate")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[ExcludeFromSpecialPaste]
		LockedSellRate = 4096,

		[Description("Provisional Sum")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		ProvisionalSum = 8192,

		/// <summary>
		/// The only member limited to Editions.Genesis; every other member in this enum lists
		/// Editions.All.
		/// </summary>
		[Description("Matrix Item")]
		[SupportedInEditions( Editions.Genesis )]
		[EnumMember]
		[ExcludeFromSpecialPaste]
		MatrixItemIdentifier = 16384,

		[Description ("Resource Name")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[Synonyms("Resource Name", "Res Name")]
		ResourceName = 32768,

		[Description("Hide Item from Schedule Reporting")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[ExcludeFromSpecialPaste]
		IsHidden = 65536,

		/// <summary>
		/// ItemWeighting is 131072 here, while OverheadCostScheduleItemFields gives its member of
		/// the same name 1024. A numeric cast between the two enums therefore does not keep the
		/// field name.
		/// </summary>
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[ExcludeFromSpecialPaste]
		ItemWeighting = 131072,

		[Description ("Total Percentage Allocated")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[ExcludeFromSpecialPaste]
		TotalPercentageAllocated = 262144,

        [Description("Percentage Allocated")]
        [SupportedInEditions(Editions.All)]
        [EnumMember]
        [ExcludeFromSpecialPaste]
        PercentageAllocated = 524288,

        [Description("Allocated To")]
        [SupportedInEditions(Editions.All)]
        [EnumMember]
        [ExcludeFromSpecialPaste]
        AllocatedTo = 1048576,


        [Description("Estimated Quantity")]
        [SupportedInEditions(Editions.All)]
        [EnumMember]
        EstimatedQuantity = 2097152,

        [Description("User Column Value")]
        [SupportedInEditions( Editions.All )]
        [EnumMember]
        [ExcludeFromSpecialPaste]
        UserColumnValue = 4194304,

        [Description("Duration Type")]
        [SupportedInEditions( Editions.All )]
        [EnumMember]
        DurationType = 8388608,


        [Description("Duration")]
        [SupportedInEditions( Editions.All )]
        [EnumMember]
        Duration = 16777216,

		[Description("Insert A Page Break On Reports Before This Item")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[ExcludeFromSpecialPaste]
		HasPreceedingPageBreak = 33554432,

		[Description("Anticipated Rate")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		AnticipatedRate = 67108864,

		[Description("Anticipated Total")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		AnticipatedTotal = 134217728,

		[Description("Resource Name (Cost Estimate)")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		[Synonyms("Resource Name (Cost Estimate)", "Res Name (CE)")]
		ResourceNameAsCostEstimate = 268435456,

        /// <summary>
        /// This is the highest member, and combining it with ItemNumber gives 536870913.
        /// </summary>
        [Description("Estimate Represents")]
        [SupportedInEditions(Editions.All)]
        [EnumMember]
        [Synonyms("Represents")]
        EstimateRepresents = 536870912,
    }
}
