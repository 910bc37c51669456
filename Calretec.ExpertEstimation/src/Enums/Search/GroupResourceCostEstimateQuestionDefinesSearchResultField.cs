/*
 * Two fields by position: Name is 0 and Question is 1.
 */
namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum GroupResourceCostEstimateQuestionDefinesSearchResultField
	{
		Name,
		Question
	}
}
