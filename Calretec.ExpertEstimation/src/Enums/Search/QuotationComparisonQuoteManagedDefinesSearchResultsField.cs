/*
 * Four fields numbered 0 to 3; only NamedCell has display text.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum QuotationComparisonQuoteManagedDefinesSearchResultsField
	{
		Name,
		Description,

		[Description("Named Cell")]
		NamedCell,
		Reference
	}
}
