/*
 * Two fields; SavePointName is 0 and has display text.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum SavePointSearchResultField
	{
		[Description("SavePoint Name")]
		SavePointName,

		Description
	}
}
