/*
 * Stateless codeblock that calls VODBRecall on each evaluation and returns its result. Eval
 * ignores its arguments, and the block holds no record number of its own.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Sytarix;


namespace Codeblocks {
		[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
		internal sealed class RecallRecordBlockB : Codeblock {
		// Methods

		[DebuggerNonUserCode]
		internal RecallRecordBlockB() :
			base(0)
		{
			return;
		}

		public override __Usual Eval(params __Usual[] args)
		{
			RecallRecordBlockB self = this;
			return self.RecallCurrentRecord();
		}

		private __Usual RecallCurrentRecord()
		{
			return SytarixRTFuncs.Functions.VODBRecall();
		}
	}
}
