using Calretec.ExpertEstimation.FeatureToggling;
using System;

namespace Calretec.ExpertEstimation.Enums.ProjectSavePoints
{
	/// <summary>
	/// Marked Flags, but Name is zero, so a test with HasFlag(Name) is always true and Name cannot
	/// be told apart from no selection.
	/// </summary>
	[Flags]
	public enum ProjectSavePointItemFields
	{
		[SupportedInEditions(Editions.All)]
		Name = 0,

		[SupportedInEditions(Editions.All)]
		Description = 1
	}
}
