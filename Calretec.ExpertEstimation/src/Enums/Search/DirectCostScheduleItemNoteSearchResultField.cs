/*
 * Two fields: Title is 0 and Note is 1, by declaration order.
 */
namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum DirectCostScheduleItemNoteSearchResultField
	{
		Title,
		Note
	}
}
