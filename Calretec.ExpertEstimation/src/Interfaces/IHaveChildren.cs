/*
 * Exposes the children of type T as an enumerable.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IHaveChildren<T>
    {
        IEnumerable<T> Children { get; }
    }
}
