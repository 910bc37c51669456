using System;

namespace Calretec.ExpertEstimation.Attributes
{
	/// <summary>
	/// Specifies if a member should be ignored when doing a basic Summary comparison.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class IgnoreMemberAttribute : Attribute { }
}
