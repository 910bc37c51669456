/*
 * Results count as different when exactly one is null or their runtime types differ; otherwise the
 * subclass compares properties.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Calculations.ResultComparers
{
	public abstract class ResultComparerBase<T> : IResultComparer<T>, IEqualityComparer<T>
	{
		public bool AreResultsDifferent(T old, T current)
		{
			if (ReferenceEquals(old, current)) { return false; }
			// Return true if either one is null
			if (old == null || current == null)
			{
				return true;
			}
			if (old.GetType() != current.GetType())
			{
				return true;
			}

			// Here both are non-null and share a runtime type.
			return AreResultPropertiesDifferent(old, current);
		}

		protected abstract bool AreResultPropertiesDifferent(T old, T current);

		/// <summary>
		/// Equality is the inverse of AreResultsDifferent, so GetHashCode must agree with
		/// AreResultPropertiesDifferent.
		/// </summary>
		public bool Equals(T old, T current) => !AreResultsDifferent(old, current);

		public abstract int GetHashCode(T obj);
	}
}
