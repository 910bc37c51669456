/*
 * Six fields; SupportsReplace marks ItemNumber, Description and Unit, and Formula has no
 * attribute. The display text of UserDefinedColumn holds a {0} composite-format placeholder.
 */
using Calretec.ExpertEstimation.Attributes;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum OverheadCostSearchResultField
	{
		[Description("Item Number")]
		[SupportsReplace]
		ItemNumber,

		[SupportsReplace]
		Description,

		Formula,

		[SupportsReplace]
		Unit,

		[Description("Resource Name")]
		ResourceName,

		[Description("User Defined Column - {0}")]
		UserDefinedColumn
	}
}
