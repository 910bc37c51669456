/*
 * Duration period lengths from Hour at 0 to Year at 7. Because Hour comes first, each member
 * shared with the cash-flow period enum sits one higher: Month is 3 there and 4 here.
 */
using System;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum DurationPeriodLength
    {
        Hour,
        Day,
        Week,
        Fortnight,
        Month,
        Quarter,
        [Description("Half Years")] HalfYear,
        Year
    }
}
