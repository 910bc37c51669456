/*
 * Three fields, valued 0 to 2 by declaration order.
 */
namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum CodesResultField
	{
		Name,
		Description,
		Unit
	}
}
