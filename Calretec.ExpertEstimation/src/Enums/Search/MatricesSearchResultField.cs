/*
 * Three fields, all marked SupportsReplace, valued 0 to 2 by position.
 */
using Calretec.ExpertEstimation.Attributes;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum MatricesSearchResultField
	{
		[SupportsReplace]
		Name,

		[SupportsReplace]
		Description,

		[SupportsReplace]
		Unit
	}
}
