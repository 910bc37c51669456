/*
 * Four fields, 0 to 3 by position; only NamedCell has display text.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum OverheadCostEstimateManagedDefinesSearchResultField
	{
		Name,
		Description,

		[Description("Named Cell")]
		NamedCell,
		Reference
	}
}
