/*
 * Treats two IEntity instances as equal when their Id values match; the same reference or two
 * nulls are equal, and one null is not. GetHashCode uses only Id, so it agrees with Equals in sets
 * and dictionaries.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Utils
{
    public class EntityEqualityComparer<T> : IEqualityComparer<T>
        where T : IEntity
    {
        public bool Equals(T x, T y)
        {
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x is null)
            {
                return false;
            }

            if (y is null)
            {
                return false;
            }
            return x.Id == y.Id;
        }

        public int GetHashCode(T obj)
        {
            return obj.Id.GetHashCode();
        }
    }
}
