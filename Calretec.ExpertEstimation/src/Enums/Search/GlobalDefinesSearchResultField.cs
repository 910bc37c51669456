/*
 * Four fields; Name and Description carry SupportsReplace, and only NamedCell has display text.
 */
using Calretec.ExpertEstimation.Attributes;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum GlobalDefinesSearchResultField
	{
		[SupportsReplace]
		Name,

		[SupportsReplace]
		Description,

		Reference,

		[Description("Named Cell")]
		NamedCell
	}
}
