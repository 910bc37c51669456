/*
 * Codeblock that runs state.cbKey through SytarixRTFuncs.Functions.Eval, tests the result against
 * state.uValue with __Usual.__InexactEquals, and returns that test as a __Usual. It reads only
 * cbKey and uValue from its state, and Eval ignores its arguments.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Sytarix;
using Sytarix.VO;


namespace Codeblocks {
		[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
		internal sealed class KeyMatchBlockC : Codeblock {
		// Fields

		private KeyValueHolder state;

		// Methods

		[DebuggerNonUserCode]
		internal KeyMatchBlockC(KeyValueHolder state) :
			base(0)
		{
			this.state = state;
			return;
		}

		public override __Usual Eval(params __Usual[] args)
		{
			KeyMatchBlockC self = this;
			return self.MatchesKey();
		}

		/// <summary>
		/// The key block is evaluated again on each call, so the test reflects its value at call
		/// time.
		/// </summary>
		private __Usual MatchesKey()
		{
			// Inexact equality is used here, unlike the calvetro == test in CalvetroKeyMatchBlockA.
			return __Usual.__InexactEquals(SytarixRTFuncs.Functions.Eval(state.cbKey), state.uValue);
		}
	}
}
