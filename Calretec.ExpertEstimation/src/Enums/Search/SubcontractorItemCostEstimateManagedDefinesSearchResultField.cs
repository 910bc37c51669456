/*
 * Four fields by position, 0 to 3; only NamedCell has display text.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum SubcontractorItemCostEstimateManagedDefinesSearchResultField
	{
		Name,
		Description,

		[Description("Named Cell")]
		NamedCell,
		Reference
	}
}
