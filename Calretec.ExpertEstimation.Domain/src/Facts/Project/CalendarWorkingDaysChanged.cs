/*
 * Reports that a project calendar's working days changed, handing over the calendar object rather
 * than the days themselves.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class CalendarWorkingDaysChanged : ProjectRelatedFact
    {
        public CalendarWorkingDaysChanged(Guid projectId, ICalendar calendar) : base(projectId)
        {
            Calendar = calendar;
        }

        public ICalendar Calendar { get; private set; }
    }
}
