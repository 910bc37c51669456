/*
 * Stateless codeblock whose Eval ignores its arguments and always returns __Usual._NIL, with no
 * side effects.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Sytarix;


namespace Codeblocks {
		[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
		internal sealed class NilBlock : Codeblock {
		// Methods

		[DebuggerNonUserCode]
		internal NilBlock() :
			base(0)
		{
			return;
		}

		public override __Usual Eval(params __Usual[] args)
		{
			NilBlock self = this;
			return self.ReturnNil();
		}

		private __Usual ReturnNil()
		{
			return __Usual._NIL;
		}
	}
}
