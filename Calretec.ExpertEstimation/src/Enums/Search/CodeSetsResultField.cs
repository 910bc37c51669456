/*
 * Two fields, Name then Description, valued 0 and 1 by position.
 */
namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum CodeSetsResultField
	{
		Name,
		Description
	}
}
