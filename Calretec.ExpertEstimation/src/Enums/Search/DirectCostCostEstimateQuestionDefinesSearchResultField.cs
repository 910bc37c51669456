namespace Calretec.ExpertEstimation.Enums.Search
{
	/// <summary>
	/// Two fields: Name is 0 and Question is 1, by position.
	/// </summary>
	public enum DirectCostCostEstimateQuestionDefinesSearchResultField
	{
		Name,
		Question
	}
}
