/*
 * Sealed class attribute holding a policy id and name; Guid.Parse runs when the attribute is
 * retrieved and throws on an id string it cannot parse.
 */
using System;

namespace Calretec.ExpertEstimation.Attributes
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class PolicyDefinitionAttribute : Attribute
	{
		private readonly Guid _id;
		private readonly string _policyName;

		public PolicyDefinitionAttribute(string id, string policyName)
		{
			_policyName = policyName;
			_id = Guid.Parse(id);
		}

		public Guid Id => _id;
		public string PolicyName => _policyName;
	}
}
