/*
 * Evaluates a stored expression in a fixed work area: the constructor compiles the expression text
 * into a codeblock with no parameters, and Eval selects that area, runs the codeblock and then
 * reselects another area.
 */
using System .Collections .Generic ;
using System .Text ;
 using System.Runtime.InteropServices;
 using Sytarix;
 using Sytarix.Internal;

using VO = global::Sytarix.VO;

 namespace Sytarix.VO
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
 public class DBSelectionIndex {
	protected DbServer oServer = default;
	protected string cExpression = default;
	protected Codeblock cbExpression = default;
	protected int nSelect = default;
	[ClipperCallingConvention()] 
	public virtual __Usual Eval(params __Usual[] a) {
		__Usual retval = default;
		uint uiNewSelect = default;
		// Selects the stored area so the expression runs there; the area number written into
		// uiNewSelect is reselected afterwards.
		global::SytarixRTFuncs.Functions.VODBSelect((uint)nSelect, ref uiNewSelect);
		// Eval ignores its own arguments, and the codeblock is called with none.
		retval = global::SytarixRTFuncs.Functions.Eval(cbExpression, new __Usual[0]);
		global::SytarixRTFuncs.Functions.VODBSetSelect((int)uiNewSelect);
		return retval;
	}
	[ClipperCallingConvention("oDBServer", "cExp", "nWorkArea")] 
	public DBSelectionIndex(params global::Sytarix.__Usual[] a) {
		__Usual oDBServerParm = default;
		__Usual cExpParm = default;
		__Usual nWorkAreaParm = default;
		// Arguments are positional, and any that are missing keep their default value.
		if (a!=null && a.Length > 0) {
			oDBServerParm = a[0];
			if (a.Length > 1) {
				cExpParm = a[1];
				if (a.Length > 2) {
					nWorkAreaParm = a[2];
				}
			}
		}
		cExpression = ("");
		this.oServer = (VO .DbServer )Sytarix.__Usual.ToObject(oDBServerParm );
		this.cExpression = (string)(cExpParm);
		// Wraps the text as codeblock source, so "Salary > 1000" becomes "{ || Salary > 1000 }",
		// before compiling it.
		this.cbExpression = (Codeblock)(global::SytarixRTFuncs.Functions.MExec(global::SytarixRTFuncs.Functions.MCompile((string)((__Usual)"{ || " + cExpParm + (__Usual)" }"))));
		this.nSelect = (int)(nWorkAreaParm);
		return;
	}
}
}
