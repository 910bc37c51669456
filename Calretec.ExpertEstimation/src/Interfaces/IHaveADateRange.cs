/*
 * Exposes a start and a finish DateTime, neither of them nullable.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveADateRange
    {
        DateTime StartDate { get; }
        DateTime FinishDate { get; }
    }
}
