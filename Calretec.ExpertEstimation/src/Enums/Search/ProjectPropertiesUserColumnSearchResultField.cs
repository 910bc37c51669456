/*
 * Three fields numbered 0 to 2 in declaration order.
 */
namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum ProjectPropertiesUserColumnSearchResultField
	{
		Name,
		Description,
		Reference
	}
}
