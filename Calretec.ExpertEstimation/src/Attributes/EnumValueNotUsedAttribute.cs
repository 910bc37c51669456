using System;

namespace Calretec.ExpertEstimation.Attributes
{
	/// <summary>
	/// Marks an enum value that is skipped when all values of the enum are listed.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class EnumValueNotUsedAttribute : Attribute { }
}
