/*
 * Two fields by position: Name is 0 and Description is 1.
 */
namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum ResourceCalculationTemplatePenaltyRateClassificationResultField
	{
		Name,
		Description
	}
}
