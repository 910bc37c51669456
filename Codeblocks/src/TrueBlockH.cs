/*
 * Stateless codeblock whose Eval ignores its arguments and always returns true as a __Usual, with
 * no side effects.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Sytarix;


namespace Codeblocks {
		[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
		internal sealed class TrueBlockH : Codeblock {
		// Methods

		[DebuggerNonUserCode]
		internal TrueBlockH() :
			base(0)
		{
			return;
		}

		public override __Usual Eval(params __Usual[] args)
		{
			TrueBlockH self = this;
			return self.ReturnTrue();
		}

		private __Usual ReturnTrue()
		{
			// The bool is wrapped through __Usual's implicit conversion from bool.
			return true;
		}
	}
}
