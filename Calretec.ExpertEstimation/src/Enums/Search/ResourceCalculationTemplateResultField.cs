using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Enums.Search
{
	/// <summary>
	/// Two fields, Name and Description, valued 0 and 1, both marked SupportsReplace.
	/// </summary>
	public enum ResourceCalculationTemplateResultField
	{
		[SupportsReplace]
		Name,

		[SupportsReplace]
		Description
	}
}
