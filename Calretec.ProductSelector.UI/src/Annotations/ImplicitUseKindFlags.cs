/*
 * Flags naming kinds of implicit use; Default combines Access, Assign and fixed-signature
 * instantiation (1 + 2 + 4 = 7).
 */
using System;

namespace Calretec.ProductSelector.UI.Annotations
{
	[Flags]
	public enum ImplicitUseKindFlags
	{
		Default = 7,
		Access = 1,
		Assign = 2,
		InstantiatedWithFixedConstructorSignature = 4,
		InstantiatedNoFixedConstructorSignature = 8
	}
}
