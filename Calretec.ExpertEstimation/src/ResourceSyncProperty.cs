/*
 * Declared outside any namespace; each value carries display text through DescriptionAttribute.
 */
using System.ComponentModel;

public enum ResourceSyncProperty
{
	[Description("Base Rate")]
	BaseRate,
	[Description("Sell Rate")]
	SellRate
}
