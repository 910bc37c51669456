/*
 * Three fields; Name and Description carry SupportsReplace, while SelectedQuoter has only
 * Description display text.
 */
using Calretec.ExpertEstimation.Attributes;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum QuotationComparisonSearchResultField
	{
		[SupportsReplace]
		Name,

		[SupportsReplace]
		Description,

		[Description("Selected Quoter")]
		SelectedQuoter
	}
}
