/*
 * Lengths a cash-flow period can take, from Day at 0 to Year at 6; only HalfYear carries a
 * caption.
 */
using System;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
    public enum CashFlowPeriodLength
    {
        Day,
        Week,
        Fortnight,
        Month,
        Quarter,
        [Description("Half Year")] HalfYear,
        Year
    }
}
