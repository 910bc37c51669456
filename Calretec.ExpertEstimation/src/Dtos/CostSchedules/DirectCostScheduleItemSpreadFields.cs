/*
 * Bit-flag set naming the spread fields of a direct cost schedule item, with None as 0. Bits 1 to
 * 64 cover calculation settings and bits 128 to 2048 cover nomination settings. Each member
 * carries a display text and an edition marking, and the type is marked for data-contract
 * serialization.
 */
namespace Calretec.ExpertEstimation.Dtos.CostSchedules
{
	using ProtoBuf;
	using System;
	using System.ComponentModel;
	using System.Runtime.Serialization;
	using Attributes;
	using FeatureToggling;




	/// <summary>
	/// All calculation flags together give 127 (1+2+4+8+16+32+64), and all nomination flags
	/// together give 3968 (128+256+512+1024+2048).
	/// </summary>
	[Flags]
	[DataContract]
	public enum DirectCostScheduleItemSpreadFields
	{
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		None = 0,


		//--- Calculation Fields ---

		[Description("Receives Overhead")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		ReceivesOverhead = 1,

		[Description("Receives Margin")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		ReceivesMargin = 2,

		[Description("Receives Pre-Adjustments")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		ReceivesPreAdjustment = 4,

		[Description("Receives Post-Adjustments")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		ReceivesPostAdjustment = 8,

		[Description("Receives Hidden Items")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		ReceivesHiddenItem = 16,

		[Description("Receives Risk & Opportunities")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		ReceivesRiskAndOpportunities = 32,

		/// <summary>
		/// Falls in the calculation group by value, although it is not one of the Receives flags.
		/// </summary>
		[Description( "Zero Sell Text" )]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		ZeroSellText = 64,



		//--- Nominations Fields ---

		[Description("Nomination Type")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		NominationType = 128,

		[Description("Nominated Total")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		NominatedTotal = 256,

		[Description("Nominated Rate")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		NominatedRate = 512,

		[Description("Nominated Percentage")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		NominatedPercentage = 1024,

		[Description("Sell Rate Locked")]
		[SupportedInEditions( Editions.All )]
		[EnumMember]
		SellRateLocked = 2048,
	}
}
