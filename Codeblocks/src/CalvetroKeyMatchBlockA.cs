/*
 * Codeblock that runs the stored key block state.cbKey through SytarixRTFuncs.Functions.Eval,
 * compares the result with state.uValue using the __Usual == operator, and returns that comparison
 * as a __Usual; Eval ignores its arguments.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Sytarix;
using Sytarix.VO;


namespace Codeblocks {
		/// <summary>
		/// Calvetro-match form of the key test, unlike the inexact KeyMatch blocks.
		/// </summary>
		[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
		internal sealed class CalvetroKeyMatchBlockA : Codeblock {
		// Fields

		private ResultWithFields state;

		// Methods

		[DebuggerNonUserCode]
		internal CalvetroKeyMatchBlockA(ResultWithFields state) :
			base(0)
		{
			this.state = state;
			return;
		}

		public override __Usual Eval(params __Usual[] args)
		{
			CalvetroKeyMatchBlockA self = this;
			return self.MatchesKey();
		}

		private __Usual MatchesKey()
		{
			// The key block is evaluated again on every call, so the result follows whatever it
			// yields at that moment, and uValue is read from the state at call time.
			return (SytarixRTFuncs.Functions.Eval(state.cbKey) == state.uValue);
		}
	}
}
