/*
 * Byte-backed flags for carbon profile fields, one bit each. Attributes give display text and
 * edition support, SupportsReplace on Name and Description, and ExcludeFromSpecialPaste on
 * Factors.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.FeatureToggling;
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Enums.Fields
{
	[Flags]
	public enum CarbonProfileField : byte
	{
		[EnumMember] [SupportedInEditions(Editions.All)] None = 0,

		[EnumMember]
		[SupportedInEditions(Editions.All)]
		[Description("Name")]
		[SupportsReplace]
		Name = 1 << 0,

		[EnumMember]
		[SupportedInEditions(Editions.All)]
		[Description("Description")]
		[SupportsReplace]
		Description = 1 << 1,

		[EnumMember]
		[SupportedInEditions(Editions.All)]
		[Description("Category")]
		Category = 1 << 2,

		[EnumMember]
		[SupportedInEditions(Editions.All)]
		[Description("Notes")]
		Notes = 1 << 3,

		[EnumMember]
		[SupportedInEditions(Editions.All)]
		[Description("Unit")]
		Unit = 1 << 4,

		/// <summary>
		/// Highest bit used, 1 &lt;&lt; 5 = 32; all six fields together give 63, which leaves bits
		/// 6 and 7 of the byte free.
		/// </summary>
		[EnumMember]
		[SupportedInEditions(Editions.All)]
		[Description("Carbon Factors")]
		[ExcludeFromSpecialPaste]
		Factors = 1 << 5,
	}
}
