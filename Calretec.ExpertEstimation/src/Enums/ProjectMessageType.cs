namespace Calretec.ExpertEstimation.Enums
{
	/// <summary>
	/// Represents the various types of project messages that could be generated 
	/// with the type of message. 
	/// </summary>
	public enum ProjectMessageType
	{
		/// <summary>
		/// Checks for resources for which the factor is zero and are applied to at least one code
		/// </summary>
		ResourceAppliedFactorOfZero,

		/// <summary>
		/// Checks for direct cost item with zero value
		/// </summary>
		DirectCostItemWithZeroValue,

		/// <summary>
		/// Checks for multiple allocation of spread allocations for matrix item
		/// </summary>
		MultipleAllocationsOfMatrixItems,

		/// <summary>
		/// Checks for overhead cost item with zero value
		/// </summary>
		OverheadCostItemWithZeroValue
	}
}
