/*
 * The only member, Description, is 0 and so is the default value.
 */
namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum CashFlowScenarioOptionsAdvancedDeferredIncomeSearchResultField
	{
		Description
	}
}
