/*
 * Single member Name, value 0 and so the default, marked SupportsReplace.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum MatrixCostEstimateTemplateSearchResultField
	{
		[SupportsReplace]
		Name
	}
}
