/*
 * A persisted template calendar, exposed only as its sequence of lines.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ITemplateCalendar : IGetPersisted
    {
        IEnumerable<ITemplateCalendarLine> Lines { get; }
    }
}
