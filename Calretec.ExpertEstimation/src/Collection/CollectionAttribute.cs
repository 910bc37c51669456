using System;

namespace Calretec.ExpertEstimation.Collection
{
	/// <summary>
	/// Marks a field that holds several values rather than a single one.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class CollectionAttribute : Attribute { }
}
