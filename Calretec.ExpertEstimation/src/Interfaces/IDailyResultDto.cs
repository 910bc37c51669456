using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// A result for one day (or period) of a time-phased calculation, such as a cash flow or a
    /// resource flow, identified by the date its period ends.
    /// </summary>
    public interface IDailyResultDto
    {
        DateTime PeriodEndDate { get; }
    }
}
