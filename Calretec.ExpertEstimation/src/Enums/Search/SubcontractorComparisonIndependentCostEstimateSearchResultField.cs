/*
 * Five fields; Description, Formula and Tags carry SupportsReplace, while ResourceName and
 * MatrixItem, the last at 4, have Description display text instead.
 */
using Calretec.ExpertEstimation.Attributes;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum SubcontractorComparisonIndependentCostEstimateSearchResultField
	{
		[SupportsReplace]
		Description,

		[SupportsReplace]
		Formula,

		[Description("Resource Name")]
		ResourceName,

		[SupportsReplace]
		Tags,

		[Description("Matrix Item")]
		MatrixItem
	}
}
