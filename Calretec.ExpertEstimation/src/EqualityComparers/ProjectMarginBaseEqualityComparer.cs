using System.Collections.Generic;

using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.EqualityComparers
{
    /// <summary>
    /// Equality (and hash) comparer implementation for instances of
    /// <see cref="IProjectMarginBase"/>
    /// </summary>
    /// <seealso cref="IEqualityComparer{IProjectMarginBase}" />
    public sealed class ProjectMarginBaseEqualityComparer :
        IEqualityComparer<IProjectMarginBase>
    {
        /// <summary>
        /// Gets an instance of <see cref="ProjectMarginBaseEqualityComparer"/>
        /// to use the class' implementation of
        /// <see cref="IEqualityComparer{IProjectMarginBase}"/> without the need
        /// to instantiate an instance yourself.
        /// </summary>
        public static IEqualityComparer<IProjectMarginBase> Instance { get; } =
            new ProjectMarginBaseEqualityComparer();


        /// <summary>
        /// Determines whether the specified <paramref name="x"/> and <paramref name="y"/>
        /// are equal.
        /// </summary>
        /// <param name="x">First object to compare.</param>
        /// <param name="y">Second object to compare.</param>
        /// <returns>True if both objects are equal; otherwise, false.</returns>
        public bool Equals(
            IProjectMarginBase x,
            IProjectMarginBase y
        )
        {
            // This also covers both arguments being null, so two nulls compare equal before the
            // single-null checks below.
            if (ReferenceEquals(x, y)) return true;
            if (x == null) return false;
            if (y == null) return false;

            // All four of Id, Name, Enabled and Order must match. Any field added here must also
            // feed GetHashCode, or equal items may hash differently.
            return x.Id.Equals(y.Id) &&
                   // ReSharper disable once PossibleNullReferenceException
                   // Null value handled by operator ==
                   x.Name == y.Name &&
                   x.Enabled == y.Enabled &&
                   x.Order == y.Order;
        }

        /// <summary>
        /// Gets a hash code for the specified instance of
        /// <see cref="IProjectMarginBase"/>.
        /// </summary>
        /// <param name="obj">Object to get a hash code for.</param>
        /// <returns>Hash code for the given object.</returns>
        public int GetHashCode(
            IProjectMarginBase obj
        )
        {
            // ReSharper disable NonReadonlyMemberInGetHashCode
            unchecked
            {
                // The hash combines the same four fields as Equals, so equal items hash alike.
                // Unchecked lets the multiply by 397 wrap instead of throwing on overflow.
                var hashCode = obj.Id.GetHashCode();
                // A null Name contributes 0, matching Equals, which treats two null Names as
                // equal.
                hashCode = ( hashCode * 397 ) ^
                           ( obj.Name != null ? obj.Name.GetHashCode() : 0 );
                hashCode = ( hashCode * 397 ) ^
                           obj.Enabled.GetHashCode();
                hashCode = ( hashCode * 397 ) ^
                           obj.Order;
                return hashCode;
            }
        }
    }
}
