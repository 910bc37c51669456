/*
 * Single member ZeroTextValue, value 0, with spaced display text.
 */
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums.Search
{
	public enum SpreadNominationsResultField
	{
		[Description("Zero Text Value")]
		ZeroTextValue
	}
}
