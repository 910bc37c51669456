/*
 * Codeblock that reads two fields, at positions state.uField1 and state.uField2, puts their values
 * into a new two-element __Array and appends that array to state.aResult, returning AAdd's result.
 * Each evaluation adds one pair.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Sytarix;
using Sytarix.VO;


namespace Codeblocks {
		[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
		internal sealed class FieldPairAppendBlockC : Codeblock {
		// Fields

		private ResultWithFields state;

		// Methods

		[DebuggerNonUserCode]
		internal FieldPairAppendBlockC(ResultWithFields state) :
			base(0)
		{
			this.state = state;
			return;
		}

		public override __Usual Eval(params __Usual[] args)
		{
			FieldPairAppendBlockC self = this;
			return self.AppendFieldPair();
		}

		private __Usual AppendFieldPair()
		{
			// Both positions are converted to uint before __DBSFieldGet. The order is kept, so
			// positions 3 and 5 give the array {value of field 3, value of field 5}.
			return SytarixRTFuncs.Functions.AAdd(state.aResult, new __Array(new __Usual[] { SytarixVORDDClasses.Functions.__DBSFieldGet(checked((uint) state.uField1)), SytarixVORDDClasses.Functions.__DBSFieldGet(checked((uint) state.uField2)) }));
		}
	}
}
