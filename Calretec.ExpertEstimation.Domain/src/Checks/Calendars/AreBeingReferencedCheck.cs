/*
 * Carries calendar ids into a reference check and collects failure messages from handlers. Passed
 * is true while Failures is empty.
 */
namespace Calretec.ExpertEstimation.Domain.Checks.Calendars;

using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Extensions;

public class AreBeingReferencedCheck : ProjectRelatedCheck
{
    public AreBeingReferencedCheck(Guid projectId, Guid[] calendarIds) : base(projectId)
    {
        // projectId must not be default and calendarIds must not be null. An empty array is
        // accepted.
        Guard.AgainstDefaultValue(() => projectId);
        if (calendarIds == null)
        {
            throw new ArgumentNullException(nameof(calendarIds));
        }

        CalendarIds = calendarIds;

        // Sized to the number of calendars, but it starts empty, so a new check reports Passed.
        Failures = new List<string>(calendarIds.Length);
    }

    public Guid[] CalendarIds { get; private set; }

    public bool Passed => Failures.None();

    public IList<string> Failures { get; private set; }
}
