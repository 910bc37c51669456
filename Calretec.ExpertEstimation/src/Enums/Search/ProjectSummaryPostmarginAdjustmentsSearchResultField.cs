/*
 * Single member Comment, value 0, which is the type's default.
 */
namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum ProjectSummaryPostmarginAdjustmentsSearchResultField
	{
		Comment
	}
}
