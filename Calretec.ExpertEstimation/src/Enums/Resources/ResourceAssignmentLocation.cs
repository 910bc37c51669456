/*
 * Twelve assignment locations, numbered 0 to 11 by position. None is 0, so an unset value of this
 * type reads as None.
 */
namespace Calretec.ExpertEstimation.Enums.Resources
{
	public enum ResourceAssignmentLocation
	{
		None,
		GroupResource,
		DirectCostSchedule,
		DirectCostEstimate,
		OverheadCostSchedule,
		OverheadCostEstimate,
		MatrixItemCostEstimate,
		QuotationComparisonResources,
		QuotationComparisonCostEstimate,
		SubcontractorComparisonResource,
		SubcontractorComparisonCostEstimate,
		SubcontractorComparisonIndependentCostEstimate
	}
}
