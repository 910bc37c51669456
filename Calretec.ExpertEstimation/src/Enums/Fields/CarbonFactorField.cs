/*
 * Byte-backed flags for carbon factor fields, one bit each, so fields combine with bitwise OR.
 * Attributes add display text, edition support, and SupportsReplace or Required markers.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.FeatureToggling;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.Enums.Fields
{
	[Flags]
	public enum CarbonFactorField : byte
	{
		[EnumMember] [SupportedInEditions(Editions.All)] None = 0,

		[EnumMember]
		[SupportedInEditions(Editions.All)]
		[Description("Name")]
		[SupportsReplace]
		[Required]
		Name = 1 << 0,

		[EnumMember]
		[SupportedInEditions(Editions.All)]
		[Description("Description")]
		[SupportsReplace]
		Description = 1 << 1,

		[EnumMember]
		[SupportedInEditions(Editions.All)]
		[Description("Unit")]
		Unit = 1 << 2,

		/// <summary>
		/// Bit 3, value 8; all four fields set together give 1+2+4+8 = 15.
		/// </summary>
		[EnumMember] 
		[SupportedInEditions(Editions.All)]
		[Description("Grouping")]
		Grouping = 1 << 3
	}
}
