/*
 * Exposes a settable DateTime for the end of a period.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveAPeriodEndDate
    {
        DateTime PeriodEndDate { get; set; }
    }
}
