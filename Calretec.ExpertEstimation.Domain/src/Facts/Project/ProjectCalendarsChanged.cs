/*
 * Describes a change to the project's calendar list as old and new sequences; both are stored as
 * given, so any lazy sequence is evaluated only when a listener enumerates it.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectCalendarsChanged : ProjectRelatedFact
    {
        public ProjectCalendarsChanged(Guid projectId, IEnumerable<ICalendar> oldCalendars, IEnumerable<ICalendar> newCalendars) : base(projectId)
        {
            OldCalendars = oldCalendars;
            NewCalendars = newCalendars;
        }

        public IEnumerable<ICalendar> OldCalendars { get; private set; }
        public IEnumerable<ICalendar> NewCalendars { get; private set; }
    }
}
