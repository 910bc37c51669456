using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
	/// <summary>
	/// Represents values that indicate the the calculation basis of the article margin.
	/// </summary>
	public enum MarginCalculationType
	{
		/// <summary>
		/// Percentage of the total projects costs
		/// </summary>
		[Description("on Total Costs")]
		OnTotalCost,

		/// <summary>
		/// Percentage of the project total
		/// </summary>
		[Description("of Project Total")]
		OnContractValue,

		/// <summary>
		/// Percentage of the total projects escalated costs 
		/// </summary>
		[Description("on Escalated Total Costs")]
		OnTotalCostWithEscalation
	}
}
