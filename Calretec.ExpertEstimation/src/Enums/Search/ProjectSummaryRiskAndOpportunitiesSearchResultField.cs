/*
 * Single member Comment with value 0, which is also the default.
 */
namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum ProjectSummaryRiskAndOpportunitiesSearchResultField
	{
		Comment
	}
}
