/*
 * Codeblock that passes state.acbExpr and state.aFieldNames, in that order, to
 * __IterateForFieldAssign on each evaluation. Eval ignores its arguments.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Sytarix;
using Sytarix.VO;


namespace Codeblocks {
		[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
		internal sealed class FieldAssignBlockB : Codeblock {
		// Fields

		private FieldNameSet state;

		// Methods

		[DebuggerNonUserCode]
		internal FieldAssignBlockB(FieldNameSet state) :
			base(0)
		{
			this.state = state;
			return;
		}

		public override __Usual Eval(params __Usual[] args)
		{
			FieldAssignBlockB self = this;
			return self.AssignFields();
		}

		private __Usual AssignFields()
		{
			SytarixVORDDClasses.Functions.__IterateForFieldAssign(state.acbExpr, state.aFieldNames);
			// NIL is returned whatever the helper did, so any result has to be read from the
			// state, not from Eval.
			return __Usual._NIL;
		}
	}
}
