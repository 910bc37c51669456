/*
 * Single member CalendarName, value 0, with spaced display text.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum ProjectPropertiesCashFlowCalendarSearchResultField
	{
		[Description("Cash Flow Calendar Name")]
		CalendarName
	}
}
