/*
 * Seven fields; SupportsReplace marks ItemNumber, Description and Unit, and four members have
 * Description attributes with display text.
 */
using Calretec.ExpertEstimation.Attributes;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum DirectCostSearchResultField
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

		[Description("Matrix Item")]
		MatrixItem,

		/// <summary>
		/// Its display text holds a {0} composite-format placeholder.
		/// </summary>
		[Description("User Defined Column - {0}")]
		UserDefinedColumn
	}
}
