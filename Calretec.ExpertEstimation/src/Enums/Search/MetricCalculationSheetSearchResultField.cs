/*
 * Two fields: Description is 0 and Formula is 1, by position.
 */
namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum MetricCalculationSheetSearchResultField
	{
		Description,
		Formula
	}
}
