/*
 * Single member MatrixItemName, value 0, with display text and SupportsReplace.
 */
using Calretec.ExpertEstimation.Attributes;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum MatrixItemSearchResultField
	{
		[Description("Matrix Item Name")]
		[SupportsReplace]
		MatrixItemName
	}
}
