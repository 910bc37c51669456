/*
 * Three fields; only ItemNumber has a Description attribute, which gives it spaced text.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum CashFlowQuantitiesOverTimeSearchResultField
	{
		[Description("Item Number")]
		ItemNumber,

		Description,

		Unit
	}
}
