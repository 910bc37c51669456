/*
 * Codeblock that reads the field at position state.wPos through __DBSFieldGet and appends the
 * value to state.aResult with AAdd, returning AAdd's result. Each evaluation adds exactly one
 * element to the array.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Sytarix;
using Sytarix.VO;


namespace Codeblocks {
		[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
		internal sealed class FieldAppendBlockA : Codeblock {
		// Fields

		private PositionedResult state;

		// Methods

		[DebuggerNonUserCode]
		internal FieldAppendBlockA(PositionedResult state) :
			base(0)
		{
			this.state = state;
			return;
		}

		public override __Usual Eval(params __Usual[] args)
		{
			FieldAppendBlockA self = this;
			return self.AppendField();
		}

		private __Usual AppendField()
		{
			// wPos is passed as stored, with no range check at this point, and is read again on
			// every call.
			return SytarixRTFuncs.Functions.AAdd(state.aResult, SytarixVORDDClasses.Functions.__DBSFieldGet(state.wPos));
		}
	}
}
