/*
 * Five fields; Description, Formula and Tags carry SupportsReplace, while ResourceName and
 * MatrixItem have Description display text instead.
 */
using Calretec.ExpertEstimation.Attributes;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum DirectCostCostEstimateSearchResultField
	{
		[SupportsReplace]
		Description,

		[SupportsReplace]
		Formula,

		[Description("Resource Name")]
		ResourceName,

		[Description("Matrix Item")]
		MatrixItem,

		[SupportsReplace]
		Tags
	}
}
