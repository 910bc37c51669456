/*
 * Four fields; Description, Formula and Tags carry SupportsReplace, and only ResourceName has
 * Description display text.
 */
using Calretec.ExpertEstimation.Attributes;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum QuotationComparisonIndependentCostEstimateSearchResultField
	{
		[SupportsReplace]
		Description,

		[SupportsReplace]
		Formula,

		[Description("Resource Name")]
		ResourceName,

		[SupportsReplace]
		Tags
	}
}
