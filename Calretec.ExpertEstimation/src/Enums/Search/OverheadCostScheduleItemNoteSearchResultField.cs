/*
 * Two fields by position: Title is 0 and Note is 1.
 */
namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum OverheadCostScheduleItemNoteSearchResultField
	{
		Title,
		Note
	}
}
