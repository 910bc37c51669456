using System;

namespace Calretec.ExpertEstimation.Attributes
{
	/// <summary>
	/// Marks a field that is not offered by Paste Special.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ExcludeFromSpecialPasteAttribute : Attribute { }
}
