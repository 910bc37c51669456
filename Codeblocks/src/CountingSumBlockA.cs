/*
 * Codeblock that increments state.iCount on each evaluation and then passes state.acbExpr and
 * state.aResults to __IterateForSum, returning NIL. The count and the results are held in the
 * CountedExpressionSet given to the constructor, not in the block.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Sytarix;
using Sytarix.VO;


namespace Codeblocks {
		[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
		internal sealed class CountingSumBlockA : Codeblock {
		// Fields

		private CountedExpressionSet state;

		// Methods

		[DebuggerNonUserCode]
		internal CountingSumBlockA(CountedExpressionSet state) :
			base(0)
		{
			this.state = state;
			return;
		}

		public override __Usual Eval(params __Usual[] args)
		{
			CountingSumBlockA self = this;
			return self.AccumulateRecord();
		}

		private __Usual AccumulateRecord()
		{
			// The count is raised before the sum call, so it has already gone up even if
			// __IterateForSum throws.
			state.iCount = state.iCount + 1;
			SytarixVORDDClasses.Functions.__IterateForSum(state.acbExpr, state.aResults);
			return __Usual._NIL;
		}
	}
}
