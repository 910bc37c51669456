/*
 * Attribute for classes or methods, repeatable, storing the params array of types as given,
 * possibly empty.
 */
using System;

namespace Calretec.ExpertEstimation.Attributes
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = true)]
	public class PrivilegeAttribute : Attribute
	{
		private readonly Type[] _types;

		public PrivilegeAttribute(params Type[] types)
		{
			_types = types;
		}

		public Type[] Types => _types;
	}
}
