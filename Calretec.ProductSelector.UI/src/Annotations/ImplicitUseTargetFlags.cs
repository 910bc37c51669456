/*
 * Flags for where implicit use applies; Default equals Itself, and WithMembers is Itself plus
 * Members (1 + 2 = 3).
 */
using System;

namespace Calretec.ProductSelector.UI.Annotations
{
	[Flags]
	public enum ImplicitUseTargetFlags
	{
		Default = 1,
		Itself = 1,
		Members = 2,
		WithMembers = 3
	}
}
