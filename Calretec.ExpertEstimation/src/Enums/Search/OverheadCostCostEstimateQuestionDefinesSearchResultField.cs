/*
 * Two fields: Name is 0 and Question is 1, by position.
 */
namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum OverheadCostCostEstimateQuestionDefinesSearchResultField
	{
		Name,
		Question
	}
}
