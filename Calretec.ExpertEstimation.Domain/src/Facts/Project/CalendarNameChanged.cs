/*
 * Reports that a project calendar was renamed, passing the calendar object itself rather than a
 * separate name string.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class CalendarNameChanged : ProjectRelatedFact
    {
        public CalendarNameChanged(Guid projectId, ICalendar calendar) : base(projectId)
        {
            Calendar = calendar;
        }

        public ICalendar Calendar { get; private set; }
    }
}
