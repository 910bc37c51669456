using System;

namespace Calretec.ExpertEstimation.Attributes
{
	/// <summary>
	/// Offers the tagged property as a sort choice; DisplayName is the text shown for it.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class CanSortByPropertyAttribute : Attribute
	{
		public string DisplayName { get; set; }
	}
}
