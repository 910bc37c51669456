/*
 * The only member, Comment, is 0, the type's default value.
 */
namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum ProjectSummaryPremarginAdjustmentsSearchResultField
	{
		Comment
	}
}
