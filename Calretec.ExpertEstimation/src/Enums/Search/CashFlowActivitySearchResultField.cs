/*
 * Single-member enum; Name is 0, which is also the default value.
 */
namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum CashFlowActivitySearchResultField
	{
		Name
	}
}
