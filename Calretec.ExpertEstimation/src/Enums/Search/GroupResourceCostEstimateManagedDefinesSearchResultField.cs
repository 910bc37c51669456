/*
 * Four fields numbered 0 to 3; only NamedCell has Description text.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum GroupResourceCostEstimateManagedDefinesSearchResultField
	{
		Name,
		Description,

		[Description("Named Cell")]
		NamedCell,
		Reference
	}
}
