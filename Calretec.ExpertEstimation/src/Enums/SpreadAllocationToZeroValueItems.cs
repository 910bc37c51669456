using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
	/// <summary>
	/// Determines how a spread allocation distributes its value among its zero value targeted items
	/// </summary>
	public enum SpreadAllocationToZeroValueItems
	{
		/// <summary>
		/// Calculate the weighting of allocated value based on the Quantities of the target items
		/// </summary>
		[Description("Calculate the weighting of allocated value based on the Quantities of the target items")]
		DistributeByQuantity,

		/// <summary>
		/// Distribute the allocated value evenly between the items
		/// </summary>
		[Description("Distribute the allocated value evenly between the items")]
		DistributeEvenly
	}
}
