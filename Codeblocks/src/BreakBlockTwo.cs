/*
 * Evaluating this codeblock reads its first argument and hands it to
 * SytarixRTFuncs.Functions._Break, returning whatever that runtime function yields; the block
 * keeps no state between evaluations.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using Sytarix;
using Sytarix.Internal;
using Sytarix.Data;
using Sytarix.VO;
using Sytarix.Windows.Forms;
#region DEFINEs
#pragma warning disable 219
#pragma warning disable 162
#pragma warning disable 1717
#pragma warning disable 649
#pragma warning disable 169
#pragma warning disable 108
#pragma warning disable 114
#endregion

#pragma warning disable 1591
namespace Codeblocks {
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Diagnostics;
    using global::System.Diagnostics.CodeAnalysis;
    using global::System.Linq;
    using global::System.Reflection;
    using global::System.Windows.Forms;
    using global::Sytarix;
    using global::Sytarix.Data;
    using global::Sytarix.Internal;
    using global::Sytarix.VO;
    using global::Sytarix.Windows.Forms;
    
    /// <summary>
    /// Sealed codeblock with no fields, so its result depends only on the argument and the runtime
    /// call.
    /// </summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    internal sealed class BreakBlockTwo : Codeblock {
        
        /// <summary>
        /// Reads only the first slot of the params array; any further arguments do not affect the
        /// result.
        /// </summary>
        public override __Usual Eval(params __Usual[] a) {
            BreakBlockTwo self = this;
            return self.BreakWithError(Codeblock._BlockArg(a, 0));
        }
        
        /// <summary>
        /// The runtime call is not wrapped in error handling, so its exceptions propagate to Eval's
        /// caller.
        /// </summary>
        private __Usual BreakWithError(__Usual oErr) {
            return SytarixRTFuncs.Functions._Break(oErr);
        }
        
        [DebuggerNonUserCode()]
        internal BreakBlockTwo() : 
                base(1) {
        }
    }
}

#pragma warning restore 1591
