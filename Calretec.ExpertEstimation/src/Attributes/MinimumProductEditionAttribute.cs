/*
 * Class attribute that holds one minimum edition value, set in the constructor and exposed
 * read-only through Edition.
 */
using System;

namespace Calretec.ExpertEstimation.Attributes
{
	[AttributeUsage(AttributeTargets.Class)]
	public class MinimumProductEditionAttribute : Attribute
	{
		private readonly FeatureToggling.Editions _edition;

		public MinimumProductEditionAttribute(FeatureToggling.Editions edition)
		{
			_edition = edition;
		}

		public FeatureToggling.Editions Edition => _edition;
	}
}
