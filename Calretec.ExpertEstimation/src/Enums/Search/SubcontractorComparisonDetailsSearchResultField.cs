/*
 * Two fields, Name 0 and Notes 1, each marked SupportsReplace.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum SubcontractorComparisonDetailsSearchResultField
	{
		[SupportsReplace]
		Name,

		[SupportsReplace]
		Notes
	}
}
