/*
 * Base type for named integer values: ordering uses only Id, and equality needs both the same
 * runtime type and the same Id, while ToString returns the name.
 */
using System;

namespace Calretec.ExpertEstimation.Extensions
{
	public abstract class Enumeration : IComparable, IEnumeration
	{
		private readonly string _name;

		protected Enumeration(int id, string name)
		{
			_name = name;
			Id = id;
		}

		public int Id { get; private set; }

		public int CompareTo(object other)
		{
			// The argument must be an Enumeration, because any other type makes the cast throw.
			return Id.CompareTo(((Enumeration)other).Id);
		}

		public override bool Equals(object obj)
		{
			var otherValue = obj as Enumeration;

			if (otherValue == null)
				return false;

			var typeMatches = GetType() == obj.GetType();
			var valueMatches = Id == otherValue.Id;

			return typeMatches && valueMatches;
		}

		public override int GetHashCode()
		{
			var hashCode = (_name != null ? _name.GetHashCode() : 0);
			hashCode = (hashCode * 397) ^ Id;

			return hashCode;
		}


		public override string ToString() => _name;
	}
}
