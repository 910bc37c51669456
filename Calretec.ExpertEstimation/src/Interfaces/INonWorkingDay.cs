/*
 * Named non-working period between a start date and a finish date.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface INonWorkingDay : IGetPersisted
    {
        string Name { get; }
        DateTime StartDate { get; }
        DateTime FinishDate { get; }
    }
}
