/*
 * Equality for any IIdentifiable by Id alone: the same reference or two nulls are equal, and one
 * null is not. GetHashCode also uses only Id, so hashing stays consistent with Equals.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Utils
{
    public class IdentifiableEqualityComparer<T> : IEqualityComparer<T>
        where T : IIdentifiable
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
