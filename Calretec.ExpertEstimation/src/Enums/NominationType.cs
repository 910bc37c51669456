using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
	/// <summary>
	/// Represents values that indicate the type of nomination being used within an article.
	/// </summary>
	public enum NominationType
	{
		/// <summary>
		/// No Nomination
		/// </summary>
		[Description("No Nomination")]
		None,
		/// <summary>
		/// Nominated Percentage Markup
		/// </summary>
		[Description("Nominated Percentage Markup")]
		Percentage,
		/// <summary>
		/// Nominated Rate
		/// </summary>
		[Description("Nominated Rate")]
		Rate,
		/// <summary>
		/// Nominated Total
		/// </summary>
		[Description("Nominated Total")]
		Total,
		/// <summary>
		/// Nominate at Estimated Rate
		/// </summary>
		[Description("Nominate at Estimated Rate")]
		EstimatedCost,
		/// <summary>
		/// Nominate at Zero Rate
		/// </summary>
		[Description("Nominate at Zero Rate")]
		ZeroSell
	}
}
