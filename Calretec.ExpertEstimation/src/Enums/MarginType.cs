using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
	/// <summary>
	/// Represents values that indicate the type of margin used by the article in calculating margin allocation of total markets.
	/// </summary>
	public enum MarginType
	{
		/// <summary>
		/// Allocates margin percentage as an additional value to the market.
		/// </summary>
		[Description("Extra Margin")]
		ExtraMargin,

		/// <summary>
		/// Allocates margin percentage as a replacement value to the market.
		/// </summary>
		[Description("Override Margin")]
		OverrideMargin,
	}
}
