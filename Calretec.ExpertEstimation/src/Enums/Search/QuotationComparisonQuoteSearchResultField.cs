/*
 * Two fields: ResourceName has display text, and Comments is marked SupportsReplace.
 */
using Calretec.ExpertEstimation.Attributes;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum QuotationComparisonQuoteSearchResultField
	{
		[Description("Resource Name")]
		ResourceName,

		[SupportsReplace]
		Comments
	}
}
