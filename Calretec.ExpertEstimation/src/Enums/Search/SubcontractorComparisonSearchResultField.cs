/*
 * Three fields; Name and Description carry SupportsReplace, while SelectedSubcontractorName has
 * only Description display text.
 */
using Calretec.ExpertEstimation.Attributes;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum SubcontractorComparisonSearchResultField
	{
		[SupportsReplace]
		Name,

		[SupportsReplace]
		Description,

		[Description("Selected Subcontractor Name")]
		SelectedSubcontractorName
	}
}
