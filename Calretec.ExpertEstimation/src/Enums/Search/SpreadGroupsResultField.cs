/*
 * Three fields numbered 0 to 2 by declaration order.
 */
namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum SpreadGroupsResultField
	{
		Name,
		Description,
		Unit
	}
}
