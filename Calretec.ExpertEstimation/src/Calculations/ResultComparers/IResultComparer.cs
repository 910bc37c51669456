/*
 * Equality comparer that also reports whether an old result and a current result differ.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Calculations.ResultComparers
{
    public interface IResultComparer<T> : IEqualityComparer<T>
    {
        bool AreResultsDifferent(T old, T current);
    }
}
