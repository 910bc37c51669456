/*
 * Calendar with working weekdays and non-working day entries; GetNonWorkingDays returns a set of
 * DateTime values, so duplicates collapse.
 */
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface ICalendar : IEntity, IGetPersisted
    {
        string Name { get; }
        Weekdays WorkingDays { get; }
        IEnumerable<INonWorkingDay> NonWorkingDays { get; }

        ISet<DateTime> GetNonWorkingDays();
    }
}
