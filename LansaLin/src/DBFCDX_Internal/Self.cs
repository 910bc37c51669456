/*
 * Adapts the boolean-returning DBF methods to an integer style where 0 means success and 1 means
 * failure, with fieldName copying a field name into a raw byte buffer.
 */
using Sytarix;
using Sytarix.Runtime;

namespace LansaLin.DBFCDX_Internal
{
	unsafe public abstract class Self : DBF
	{
		public void ReleaseResources() { Close(); }
		public int addField(DBFFIELD infop) { return (AddField(ref infop) ? 0 : 1); }
		public int clearRel() { return (ClearRel() ? 0 : 1); }
        public int compile(sbyte* expr) { return (Compile(new string(expr)) ? 0 : 1); }
        public int evalBlock(ICodeblock blockp) { return (EvalBlock(blockp) ? 0 : 1); }
		public int error(ErrorInfo errorp) { return (Error(errorp, false) ? 0 : 1); }
		public int fieldName(int fNum, sbyte* name)
		{
			int i;
			string tmp;
			tmp = null;
			((DBF)this).FieldName((uint)(fNum + 1), ref tmp);
			i = tmp.Length;
			// The name is copied in m_encoding and then null-terminated at its string length, so
			// the buffer needs length plus one bytes; the method returns 1 whenever it completes.
			Module1.CopyStringToBuffer(tmp, name, (uint)i, m_encoding);
			((sbyte*)name)[i] = 0;
			return 1;
		}
		public int forceRel() { return (ForceRel() ? 0 : 1); }
		public int goCold() { return (GoCold() ? 0 : 1); }
		public int goHot() { return (GoHot() ? 0 : 1); }
		public void goTo(int recno) { GoTo((uint)recno); }
		public int goTop() { return (GoTop() ? 0 : 1); }
		public int raiseError(ErrorInfo infop) { return (Error(infop, true) ? 0 : 1); }
		public int relEval(DBRELINFO el) { return (RelEval(el) ? 0 : 1); }
		public int setFieldExtent(uint fCount) { return (SetFieldExtent(fCount) ? 0 : 1); }
		public int skipFilter(int dir) { return (SkipFilter(dir) ? 0 : 1); }
		public int skipRaw(int count) { return (SkipRaw(count) ? 0 : 1); }
		public int syncChildren() { return (SyncChildren() ? 0 : 1); }
		public int unlock(int recno) { return (Unlock((object)recno) ? 0 : 1); }
	}
}
