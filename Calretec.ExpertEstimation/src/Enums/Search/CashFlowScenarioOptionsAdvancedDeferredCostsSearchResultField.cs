/*
 * Single member Description, value 0, which is also the type's default.
 */
namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum CashFlowScenarioOptionsAdvancedDeferredCostsSearchResultField
	{
		Description
	}
}
