/*
 * Two fields, Name 0 and Notes 1, both marked SupportsReplace.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum QuotationComparisonDetailsSearchResultField
	{
		[SupportsReplace]
		Name,

		[SupportsReplace]
		Notes
	}
}
