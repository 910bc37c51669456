/*
 * Stateless codeblock that passes the value of VODBRecno() straight to VODBRLock and returns
 * whatever that call returns. Eval ignores its arguments.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Sytarix;


namespace Codeblocks {
		[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
		internal sealed class LockRecordBlock : Codeblock {
		// Methods

		[DebuggerNonUserCode]
		internal LockRecordBlock() :
			base(0)
		{
			return;
		}

		public override __Usual Eval(params __Usual[] args)
		{
			LockRecordBlock self = this;
			return self.LockCurrentRecord();
		}

		private __Usual LockCurrentRecord()
		{
			// The record number is fetched at evaluation time, not when the block is built, so the
			// block acts on whichever record VODBRecno reports at that moment.
			return SytarixRTFuncs.Functions.VODBRLock(SytarixRTFuncs.Functions.VODBRecno());
		}
	}
}
