/*
 * Four fields numbered 0 to 3; only NamedCell has a Description attribute.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum MatrixItemCostEstimateManagedDefinesSearchResultField
	{
		Name,
		Description,

		[Description("Named Cell")]
		NamedCell,
		Reference
	}
}
