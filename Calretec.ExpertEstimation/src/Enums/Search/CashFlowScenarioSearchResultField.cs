/*
 * Two fields: Name is 0 and Description is 1, by position.
 */
namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum CashFlowScenarioSearchResultField
	{
		Name,
		Description
	}
}
