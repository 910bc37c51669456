/*
 * Single member Note, value 0, which is also the default.
 */
namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum ProjectPropertiesOpeningNoteSearchResultField
	{
		Note
	}
}
