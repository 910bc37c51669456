/*
 * Two fields, Description 0 and Formula 1, both marked SupportsReplace.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum ResourceCalculationTemplateCalculationSheetSearchResultField
	{
		[SupportsReplace]
		Description,

		[SupportsReplace]
		Formula
	}
}
