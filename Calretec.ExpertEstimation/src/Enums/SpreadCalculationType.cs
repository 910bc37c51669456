using System;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Enums
{
	/// <summary>
	/// Indicates how item price is calculated when using spread nominations.
	/// </summary>
	[Flags]
	public enum SpreadCalculationType
	{
		/// <summary>
		/// Item Sell rates are determined based on item's contributing value.
		/// </summary>
		[Description("Item Sell rates are determined based on item's contributing value.")]
		ItemValue = 1,
		/// <summary>
		/// Item Sell rates are determined based on item's contributing Resource Type Content.
		/// </summary>
		[Description("Item Sell rates are determined based on item's contributing Resource Type Content.")]
		ResourceTypeContent = 2,
		/// <summary>
		/// No type set (older exports); import reads it as ItemValue.
		/// </summary>
		None = 0
	}
}
