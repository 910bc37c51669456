/*
 * Single member Note, value 0, which is the enum's default value.
 */
namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum ProjectNoteSearchResultField
	{
		Note
	}
}
