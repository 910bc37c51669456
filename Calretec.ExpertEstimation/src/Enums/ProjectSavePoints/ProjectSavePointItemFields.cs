using Calretec.ExpertEstimation.FeatureToggling;
using System;

namespace Calretec.ExpertEstimation.Enums.ProjectSavePoints
{
	/// <summary>
	/// Marked Flags; each field has its own bit, so any combination of fields can be selected and tested
	/// with HasFlag.
	/// </summary>
	[Flags]
	public enum ProjectSavePointItemFields
	{
		[SupportedInEditions(Editions.All)]
		Name = 2,

		[SupportedInEditions(Editions.All)]
		Description = 1
	}
}
