using Calretec.ExpertEstimation.Attributes;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	/// <summary>
	/// Four fields; SupportsReplace marks Description, Formula and Tags, and only ResourceName has
	/// display text.
	/// </summary>
	public enum GroupResourceCostEstimateSearchResultField
	{
		[SupportsReplace]
		Description,

		[SupportsReplace]
		Formula,

		[Description("Resource Name")]
		ResourceName,

		[SupportsReplace]
		Tags
	}
}
