// Stands in for the rest of the Sytarix runtime function library (SytarixRTFuncs.Functions, whose
// picture/number formatting part is 025): arrays, strings, settings, codeblocks, errors and the
// work-area (VODB*) functions that run the RDD drivers (024 DBF/NTX/FlexFile, 023 DBFCDX).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using LansaLin;
using Sytarix;
using Sytarix.Internal;
using Sytarix.Runtime;
using Sytarix.VO;

namespace Sytarix.Internal
{
    /// <summary>A list of RDD names; the last one is the driver to use.</summary>
    public sealed class _RDDLIST
    {
        public readonly string[] Names;
        public _RDDLIST(IEnumerable<string> names) { Names = names.ToArray(); }
    }

    /// <summary>A list of field names.</summary>
    public sealed class _FIELDNAMES
    {
        public readonly string[] Names;
        public _FIELDNAMES(IEnumerable<string> names) { Names = names.ToArray(); }
    }
}

namespace SytarixRTFuncs
{
    /// <summary>Picture function flags (@B, @C, @X, @(, @), @!, @Z, @E, @D, @R).</summary>
    [Flags]
    internal enum TransformFunc
    {
        None = 0,
        Left = 1,
        Credit = 2,
        Debit = 4,
        ParenLeft = 8,
        ParenRight = 16,
        Upper = 32,
        ZeroBlank = 64,
        British = 128,
        Date = 256,
        NonTemplate = 512,
    }

    /// <summary>Runtime message texts.</summary>
    internal static class SR
    {
        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>
        {
            { "InvalidArgValue", "Invalid argument value" },
            { "InvalidArgType", "Invalid argument type" },
        };

        public static string GetString(string name) => Texts.TryGetValue(name, out var s) ? s : name;
    }

    public sealed partial class Functions
    {
        private static readonly char[] blankChars = { ' ', '\t', '\r', '\n', '\0' };
        private static NumberFormatInfo enUsNumberFormat;
        private static Regex _ValRegex;

        // ================= work areas =================
        private const uint MaxAreas = 4096;
        private static readonly Dictionary<uint, RDDBase> Areas = new Dictionary<uint, RDDBase>();
        private static uint _currentArea = 1;
        private static readonly Stack<uint> AreaStack = new Stack<uint>();
        private static __Usual _errorBlock;
        private static bool _softSeek;
        private static bool _exclusive;
        private static bool _unique;

        public static string DefaultRdd = "DBFNTX";

        private static RDDBase Current => Areas.TryGetValue(_currentArea, out var a) ? a : null;

        /// <summary>Sets the code page in which all tables are read and written (0: the one in the table header).</summary>
        public static void SetRddCodePage(uint codePage) { State.RddCodePage = codePage; }

        /// <summary>The driver object of a registered RDD name.</summary>
        private static RDDBase CreateDriver(string name)
        {
            switch ((name ?? DefaultRdd).Trim().ToUpperInvariant())
            {
                case "DBFCDX": return new DBFCDX();
                case "DBFNTX": return new DBFNTX();
                case "DBFMEMO": return new DBFMEMO();
                case "DBFBLOB": return new DBFBLOB();
                case "DBF": return new DBF();
                default: return null;
            }
        }

        private static bool NoTable()
        {
            var er = State.ErrInfo;
            er.Clear();
            er.SubSystem = "DBCMD";
            er.GenCode = (uint)GenCodes.EG_NOTABLE;
            er.Severity = 2;
            er.Description = "Work area not in use";
            return false;
        }

        private static RDDBase Need() => Current;

        public static ErrorInfo _VODBErrInfoPtr() => State.ErrInfo;
        public static Sytarix.Error ErrorBuild(ErrorInfo info) => Sytarix.Error.FromErrorInfo(info);

        public static _RDDLIST __AllocRddList(__Array names)
        {
            var list = new List<string>();
            for (uint i = 1; names != null && i <= names.Length; i++) list.Add((string)names[i]);
            return new _RDDLIST(list);
        }

        public static __Array __RddList(__Usual cDriver) => __RddList(cDriver, __Usual._NIL);

        /// <summary>Additional RDDs first, then the driver (SET DEFAULT driver when NIL).</summary>
        public static __Array __RddList(__Usual cDriver, __Usual aRDD)
        {
            var a = new __Array();
            if (aRDD.IsArray) foreach (var u in ((__Array)aRDD).ToArray()) a.Add(u);
            else if (aRDD.IsString) a.Add(aRDD);
            a.Add(cDriver.IsString && ((string)cDriver).Trim().Length > 0 ? cDriver : (__Usual)DefaultRdd);
            return a;
        }

        public static uint VODBGetSelect() => _currentArea;

        public static bool VODBSelect(uint wNew, ref uint wOld)
        {
            wOld = _currentArea;
            if (wNew != 0) _currentArea = wNew;
            return true;
        }

        /// <summary>Selects an area (0: the lowest free one) and returns the selected number.</summary>
        public static uint VODBSetSelect(int area)
        {
            if (area <= 0)
            {
                uint i = 1;
                while (Areas.ContainsKey(i) && i < MaxAreas) i++;
                _currentArea = i;
            }
            else _currentArea = (uint)area;
            return _currentArea;
        }

        public static uint VODBSymSelect(__Symbol alias)
        {
            var name = alias?.ToString();
            foreach (var kv in Areas)
                if (string.Equals(kv.Value.Alias, name, StringComparison.OrdinalIgnoreCase)) { _currentArea = kv.Key; return kv.Key; }
            return 0;
        }

        public static uint Select(params __Usual[] args)
        {
            if (args == null || args.Length == 0 || args[0].IsNil) return _currentArea;
            if (args[0].IsNumeric) return VODBSetSelect((int)args[0]);
            return VODBSymSelect(new __Symbol((string)args[0]));
        }

        public static void __pushWorkarea(__Usual area)
        {
            AreaStack.Push(_currentArea);
            if (!area.IsNil) _currentArea = area.IsNumeric ? (uint)area : VODBSymSelect(new __Symbol((string)area));
        }

        public static void __popWorkarea()
        {
            if (AreaStack.Count > 0) _currentArea = AreaStack.Pop();
        }

        /// <summary>An alias from the file name that no open area uses yet.</summary>
        public static string __UniqueAlias(string cFile)
        {
            var baseName = Path.GetFileNameWithoutExtension(cFile ?? "").ToUpperInvariant();
            var alias = baseName;
            for (int n = 1; Areas.Values.Any(a => string.Equals(a.Alias, alias, StringComparison.OrdinalIgnoreCase)); n++)
                alias = baseName + "_" + n;
            return alias;
        }

        /// <summary>Opens a table in the current area (or a new one) with the last driver of the list.</summary>
        public static bool VODBUseArea(bool lNewArea, _RDDLIST rddList, string cFile, string cAlias, bool lShare, bool lReadOnly)
        {
            if (lNewArea) VODBSetSelect(0);
            else VODBCloseArea();
            var driverName = rddList != null && rddList.Names.Length > 0 ? rddList.Names[rddList.Names.Length - 1] : DefaultRdd;
            var rdd = CreateDriver(driverName);
            if (rdd == null)
            {
                var er = State.ErrInfo;
                er.Clear();
                er.SubSystem = "DBCMD";
                er.GenCode = (uint)GenCodes.EG_ARG;
                er.Severity = 2;
                er.Description = "RDD not found: " + driverName;
                er.FileName = cFile;
                return false;
            }
            var info = new DBOPENINFO
            {
                sName = cFile,
                sAlias = string.IsNullOrEmpty(cAlias) ? __UniqueAlias(cFile) : cAlias,
                uiArea = _currentArea,
                fShared = lShare,
                fReadOnly = lReadOnly,
            };
            State.ErrInfo.Clear();
            bool ok;
            try { ok = rdd.Open(info); }
            catch (Exception e)
            {
                var er = State.ErrInfo;
                er.Clear();
                er.SubSystem = driverName;
                er.GenCode = (uint)GenCodes.EG_OPEN;
                er.Severity = 2;
                er.InnerExcept = e;
                er.Description = e.Message;
                ok = false;
            }
            if (!ok)
            {
                if (string.IsNullOrEmpty(State.ErrInfo.FileName)) State.ErrInfo.FileName = cFile;
                rdd.Dispose();
                return false;
            }
            Areas[_currentArea] = rdd;
            return true;
        }

        /// <summary>Creates a table from a structure array {{name, type, len, dec}, ...} and optionally opens it.</summary>
        public static bool VODBCreate(string cFile, __Array aStruct, _RDDLIST rddList, bool lNew, string cAlias, string cDelim, bool lKeep, bool lJustOpen)
        {
            var driverName = rddList != null && rddList.Names.Length > 0 ? rddList.Names[rddList.Names.Length - 1] : DefaultRdd;
            if (!lJustOpen)
            {
                var rdd = CreateDriver(driverName);
                if (rdd == null) return VODBUseArea(lNew, rddList, cFile, cAlias, false, false);
                var fields = new DBFFIELD[aStruct.Length];
                for (uint i = 1; i <= aStruct.Length; i++)
                {
                    var f = (__Array)aStruct[i];
                    fields[i - 1] = new DBFFIELD
                    {
                        fieldName = ((string)f[1]).Trim().ToUpperInvariant(),
                        fieldType = FieldTypeOf((string)f[2]),
                        fieldLength = (uint)f[3],
                        fieldDecimals = f.Length > 3 ? (uint)f[4] : 0,
                    };
                }
                var info = new DBOPENINFO { sName = cFile, sAlias = cAlias, uiArea = 0 };
                bool ok = rdd.CreateFields(fields) && rdd.Create(info);
                rdd.Close();
                rdd.Dispose();
                if (!ok) return false;
            }
            return !lKeep || VODBUseArea(lNew, rddList, cFile, cAlias, false, false);
        }

        private static DBFFIELD.FieldType FieldTypeOf(string t)
        {
            switch ((t ?? "C").Trim().ToUpperInvariant().FirstOrDefault())
            {
                case 'N': return DBFFIELD.FieldType.Numeric;
                case 'F': return DBFFIELD.FieldType.Float;
                case 'D': return DBFFIELD.FieldType.Date;
                case 'L': return DBFFIELD.FieldType.Logical;
                case 'M': return DBFFIELD.FieldType.Memo;
                default: return DBFFIELD.FieldType.Character;
            }
        }

        private static string TypeLetter(DBFFIELD.FieldType t)
        {
            switch (t)
            {
                case DBFFIELD.FieldType.Numeric:
                case DBFFIELD.FieldType.NumericString: return "N";
                case DBFFIELD.FieldType.Float: return "F";
                case DBFFIELD.FieldType.Date: return "D";
                case DBFFIELD.FieldType.Logical: return "L";
                case DBFFIELD.FieldType.Memo: return "M";
                default: return "C";
            }
        }

        public static bool VODBCloseArea()
        {
            var rdd = Current;
            if (rdd == null) return true;
            bool ok;
            try { ok = rdd.Close(); }
            finally
            {
                Areas.Remove(_currentArea);
                rdd.Dispose();
            }
            return ok;
        }

        private static bool Run(Func<RDDBase, bool> op)
        {
            var rdd = Need();
            if (rdd == null) return NoTable();
            return op(rdd);
        }

        public static bool VODBGoTop() => Run(r => r.GoTop());
        public static bool VODBGoBottom() => Run(r => r.GoBottom());
        public static bool VODBSkip(int n) => Run(r => r.Skip(n));
        public static bool VODBGoTo(__Usual recno) => Run(r => r.GoToId(recno.IsNumeric ? (object)(uint)recno : __Usual.ToObject(recno)));
        public static bool VODBAppend(bool lRelease) => Run(r => r.Append(lRelease));
        public static bool VODBCommit() => Run(r => r.Flush());
        public static bool VODBRecall() => Run(r => r.Recall());
        public static bool VODBClearScope() => Run(r => r.OrderInfo(DBOrderInfo.DBOI_SCOPETOPCLEAR, new DBORDERINFO()) && r.OrderInfo(DBOrderInfo.DBOI_SCOPEBOTTOMCLEAR, new DBORDERINFO()));

        public static bool VODBEof() { bool f = true; var r = Current; if (r != null) r.Eof(ref f); return f; }
        public static bool VODBBof() { bool f = true; var r = Current; if (r != null) r.Bof(ref f); return f; }
        public static bool VODBFound() { bool f = false; var r = Current; if (r != null) r.Found(ref f); return f; }
        public static bool VODBDeleted() { bool f = false; var r = Current; if (r != null) r.Deleted(ref f); return f; }

        public static uint VODBRecno()
        {
            object o = 0u;
            var r = Current;
            if (r != null) r.Recno(ref o);
            return Convert.ToUInt32(o);
        }

        public static uint VODBLastRec()
        {
            uint n = 0;
            var r = Current;
            if (r != null) r.Reccount(ref n);
            return n;
        }

        public static uint FCount() => Current?.FieldCount ?? 0;

        public static string FieldName(uint pos)
        {
            string s = "";
            var r = Current;
            if (r == null || !r.FieldName(pos, ref s)) return "";
            return s;
        }

        public static __Symbol FieldSym(uint pos) => new __Symbol(FieldName(pos));
        public static uint FieldPos(string name) => Current?.FieldIndex(name) ?? 0;
        public static uint FieldPosSym(__Symbol sym) => FieldPos(sym?.ToString());

        /// <summary>Reads field pos (1-based) of the current record as a runtime value.</summary>
        public static bool VODBFieldGet(uint pos, ref __Usual value)
        {
            var r = Need();
            if (r == null) return NoTable();
            if (pos == 0 || pos > r.FieldCount) return r.PostArgumentError(SubCodes.ERDD_FIELDSPEC, pos);
            object o = null;
            if (!r.GetValue(pos - 1, ref o)) return false;
            value = ToUsual(o);
            return true;
        }

        /// <summary>Driver values as runtime values: numbers become FLOAT with the field's decimals, dates DATE.</summary>
        internal static __Usual ToUsual(object o)
        {
            switch (o)
            {
                case null: return __Usual._NIL;
                case DBFloat f: return new __VOFloat(f.Value, f.Length, f.Decimals);
                case DateTime d: return new __VODate(d);
                case byte[] b: return Encoding.GetEncoding(State.RddCodePage == 0 ? 1252 : (int)State.RddCodePage).GetString(b);
                default: return new __Usual(o);
            }
        }

        private static object FromUsual(__Usual u)
        {
            var o = __Usual.ToObject(u);
            if (o is __VODate d) return d.IsEmpty ? DateTime.MinValue : d.ToDateTime();
            if (o is __Symbol s) return s.ToString();
            return o;
        }

        public static bool VODBFieldPut(uint pos, __Usual value)
        {
            var r = Need();
            if (r == null) return NoTable();
            if (pos == 0 || pos > r.FieldCount) return r.PostArgumentError(SubCodes.ERDD_FIELDSPEC, pos);
            return r.PutValue(pos - 1, FromUsual(value));
        }

        public static bool VODBFileGet(uint pos, string file) => Run(r => r.GetValueFile(pos - 1, file));
        public static bool VODBFilePut(uint pos, string file) => Run(r => r.PutValueFile(pos - 1, file));

        public static bool VODBInfo(uint ordinal, ref __Usual value)
        {
            var r = Need();
            if (r == null) return NoTable();
            object o = FromUsual(value);
            if (!r.Info((DBInfo)ordinal, ref o)) return false;
            value = ToUsual(o);
            return true;
        }

        public static bool VODBRDDInfo(int ordinal, ref __Usual value) => VODBInfo((uint)ordinal, ref value);

        public static bool VODBRecordInfo(uint ordinal, __Usual recId, ref __Usual value)
        {
            var r = Need();
            if (r == null) return NoTable();
            object o = null;
            if (!r.RecInfo(recId.IsNumeric ? (object)(uint)recId : null, (DBRecordInfo)ordinal, ref o)) return false;
            value = ToUsual(o);
            return true;
        }

        public static bool VODBFieldInfo(uint ordinal, uint pos, ref __Usual value)
        {
            var r = Need();
            if (r == null) return NoTable();
            object o = FromUsual(value);
            if (!r.FieldInfo(pos - 1, (DBFieldInfo)ordinal, ref o)) return false;
            value = ToUsual(o);
            return true;
        }

        public static bool VODBOrderInfo(uint ordinal, string bagName, __Usual order, ref __Usual value)
        {
            var r = Need();
            if (r == null) return NoTable();
            var info = new DBORDERINFO { atomBagName = bagName, sBagName = bagName, itmOrder = FromUsual(order), itmNewVal = FromUsual(value) };
            if (!r.OrderInfo((DBOrderInfo)ordinal, info)) return false;
            value = ToUsual(info.itmResult);
            return true;
        }

        public static bool VODBOrdListAdd(string bag, __Usual order) => Run(r => r.OrderListAdd(new DBORDERINFO { atomBagName = bag, sBagName = bag, itmOrder = FromUsual(order) }, bag));
        public static bool VODBOrdListClear(string bag, __Usual order) => Run(r => r.OrderListDelete(new DBORDERINFO { atomBagName = bag, sBagName = bag, itmOrder = FromUsual(order) }));

        public static bool VODBOrdCreate(string bagName, __Usual orderName, string expr, __Usual cbExpr, bool unique, DBORDERCONDINFO cond)
        {
            return Run(r => r.OrderCreate(new DBORDERCREATEINFO
            {
                abBagName = bagName,
                atomBagName = bagName,
                itmOrder = FromUsual(orderName),
                abExpr = expr,
                itmCobExpr = __Usual.ToObject(cbExpr) as ICodeblock,
                fUnique = unique,
                lpdbOrdCondInfo = cond,
            }));
        }

        public static bool VODBSeek(__Usual key, bool soft) => VODBSeek(key, soft, false);
        public static bool VODBSeek(__Usual key, bool soft, bool last) => Run(r => r.Seek(new DBSEEKINFO { lpval = FromUsual(key), fSoft = soft, fLast = last }));

        public static bool VODBRLock(__Usual recno)
        {
            return Run(r =>
            {
                var li = new DBLOCKINFO { recID = recno.IsNil ? null : (object)(uint)recno, uiMethod = recno.IsNil ? DBLOCKINFO.LockMethod.EXCLUSIVE : DBLOCKINFO.LockMethod.MULTIPLE };
                return r.Lock(ref li) && li.fResult;
            });
        }

        public static bool VODBFLock()
        {
            return Run(r =>
            {
                var li = new DBLOCKINFO { uiMethod = DBLOCKINFO.LockMethod.FILE };
                return r.Lock(ref li) && li.fResult;
            });
        }

        public static bool VODBUnlock(__Usual recno) => Run(r => r.Unlock(recno.IsNil ? null : (object)(uint)recno));

        /// <summary>
        /// This stub never looks up a relation: it always gives empty text for any n and succeeds
        /// whenever an area is open. The runtime instead returns the relation expression of
        /// relation n.
        /// </summary>
        public static bool VODBRelation(uint n, ref string text)
        {
            text = "";
            return Current != null || NoTable();
        }

        public static __Array DBRLockList()
        {
            var a = new __Array();
            object o = null;
            var r = Current;
            if (r != null && r.Info(DBInfo.RecAry, ref o) && o is uint[] recs)
                foreach (var n in recs) a.Add(n);
            return a;
        }

        /// <summary>{{name, type, len, dec}, ...} of the current table.</summary>
        public static __Array DBStruct()
        {
            var a = new __Array();
            var r = Current;
            if (r == null) return a;
            for (uint i = 1; i <= r.FieldCount; i++)
            {
                string name = "";
                r.FieldName(i, ref name);
                var f = r.FieldSpecOf(i - 1);
                a.Add(new __Array(new __Usual[] { name, TypeLetter(f.fieldType), f.fieldLength, f.fieldDecimals }));
            }
            return a;
        }

        /// <summary>Copies records of the current area into area args[0]: fields of the structure args[1] by name, within FOR/WHILE/NEXT/RECORD/REST.</summary>
        public static bool DBTrans(params __Usual[] args)
        {
            uint target = (uint)args[0];
            var aStruct = (__Array)args[1];
            __Usual cbFor = args.Length > 2 ? args[2] : __Usual._NIL, cbWhile = args.Length > 3 ? args[3] : __Usual._NIL;
            __Usual nNext = args.Length > 4 ? args[4] : __Usual._NIL, nRec = args.Length > 5 ? args[5] : __Usual._NIL;
            bool rest = args.Length > 6 && (bool)args[6];
            var fields = new List<string>();
            for (uint i = 1; i <= aStruct.Length; i++) fields.Add((string)((__Array)aStruct[i])[1]);
            uint source = _currentArea;
            return ScopeLoop(cbFor, cbWhile, nNext, nRec, rest, () =>
            {
                var values = fields.Select(f => { __Usual v = default(__Usual); VODBFieldGet(FieldPos(f), ref v); return v; }).ToList();
                _currentArea = target;
                bool ok = VODBAppend(true);
                for (int i = 0; ok && i < fields.Count; i++) ok = VODBFieldPut(FieldPos(fields[i]), values[i]);
                _currentArea = source;
                return ok;
            });
        }

        /// <summary>Runs body for each record of a FOR/WHILE/NEXT/RECORD/REST scope of the current area.</summary>
        private static bool ScopeLoop(__Usual cbFor, __Usual cbWhile, __Usual nNext, __Usual nRec, bool rest, Func<bool> body)
        {
            if (!nRec.IsNil)
            {
                if (!VODBGoTo(nRec)) return false;
                return VODBEof() || !(cbFor.IsNil || (bool)Eval(cbFor)) || body();
            }
            long count = nNext.IsNil || (long)nNext == 0 ? long.MaxValue : (long)nNext;
            if (nNext.IsNil && cbWhile.IsNil && !rest && !VODBGoTop()) return false;
            while (count-- > 0 && !VODBEof())
            {
                if (!cbWhile.IsNil && !(bool)Eval(cbWhile)) break;
                if ((cbFor.IsNil || (bool)Eval(cbFor)) && !body()) return false;
                if (!VODBSkip(1)) return false;
            }
            return true;
        }

        public static bool VODBTransRec(uint target, _FIELDNAMES names)
        {
            uint source = _currentArea;
            var values = names.Names.Select(f => { __Usual v = default(__Usual); VODBFieldGet(FieldPos(f), ref v); return v; }).ToList();
            _currentArea = target;
            bool ok = VODBAppend(true);
            for (int i = 0; ok && i < names.Names.Length; i++) ok = VODBFieldPut(FieldPos(names.Names[i]), values[i]);
            _currentArea = source;
            return ok;
        }

        /// <summary>Copies the scope of the current area to area target, ordered by the sort field names (a "/D" suffix sorts descending).</summary>
        public static bool VODBSort(uint target, _FIELDNAMES fieldNames, __Usual cbFor, __Usual cbWhile, __Usual nNext, __Usual nRec, bool rest, _FIELDNAMES sortNames)
        {
            var rows = new List<__Usual[]>();
            bool ok = ScopeLoop(cbFor, cbWhile, nNext, nRec, rest, () =>
            {
                rows.Add(fieldNames.Names.Select(f => { __Usual v = default(__Usual); VODBFieldGet(FieldPos(f), ref v); return v; }).ToArray());
                return true;
            });
            if (!ok) return false;
            var keys = sortNames.Names.Select(n =>
            {
                var parts = n.Split('/');
                int idx = Array.FindIndex(fieldNames.Names, f => string.Equals(f, parts[0].Trim(), StringComparison.OrdinalIgnoreCase));
                return (idx, desc: parts.Length > 1 && parts[1].Trim().StartsWith("D", StringComparison.OrdinalIgnoreCase));
            }).Where(k => k.idx >= 0).ToList();
            rows.Sort((a, b) =>
            {
                foreach (var k in keys)
                {
                    int c = a[k.idx] < b[k.idx] ? -1 : a[k.idx] > b[k.idx] ? 1 : 0;
                    if (c != 0) return k.desc ? -c : c;
                }
                return 0;
            });
            uint source = _currentArea;
            _currentArea = target;
            foreach (var row in rows)
            {
                ok = VODBAppend(true);
                for (int i = 0; ok && i < row.Length; i++) ok = VODBFieldPut(FieldPos(fieldNames.Names[i]), row[i]);
                if (!ok) break;
            }
            _currentArea = source;
            return ok;
        }

        /// <summary>Copies the table and memo files of the current area (args: table handle, target file, memo handle).</summary>
        public static bool DBFileCopy(params __Usual[] args)
        {
            var r = Need();
            if (r == null) return NoTable();
            object name = null;
            if (!r.Info(DBInfo.FileName, ref name)) return false;
            var target = (string)args[1];
            if (string.IsNullOrEmpty(Path.GetExtension(target))) target = Path.ChangeExtension(target, Path.GetExtension((string)name));
            try
            {
                using (var src = new FileStream((string)name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var dst = new FileStream(target, FileMode.Create, FileAccess.Write))
                    src.CopyTo(dst);
                object memoExt = null;
                if (args.Length > 2 && !args[2].IsNil && r.Info(DBInfo.MemoExt, ref memoExt) && memoExt is string ext && ext.Length > 0)
                {
                    var memoSrc = Path.ChangeExtension((string)name, ext);
                    if (System.IO.File.Exists(memoSrc))
                        using (var src = new FileStream(memoSrc, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        using (var dst = new FileStream(Path.ChangeExtension(target, ext), FileMode.Create, FileAccess.Write))
                            src.CopyTo(dst);
                }
                return true;
            }
            catch (Exception e)
            {
                return r.PostError(GenCodes.EG_CREATE, SubCodes.ERDD_CREATE_FILE, e);
            }
        }

        /// <summary>
        /// Filters structure aStruct by the field names in aFields (all when empty); with
        /// sourceStruct only fields the source also has are kept.
        /// </summary>
        public static __Array __DBFLEDIT(__Array aStruct, __Array aFields, __Array sourceStruct)
        {
            var result = new __Array();
            bool Has(__Array list, string name, bool byRow)
            {
                for (uint i = 1; i <= list.Length; i++)
                {
                    var n = byRow ? (string)((__Array)list[i])[1] : (list[i].IsSymbol ? list[i].ToString() : (string)list[i]);
                    if (string.Equals(n?.Trim(), name, StringComparison.OrdinalIgnoreCase)) return true;
                }
                return false;
            }
            for (uint i = 1; i <= aStruct.Length; i++)
            {
                var row = (__Array)aStruct[i];
                var name = ((string)row[1]).Trim();
                if (aFields != null && aFields.Length > 0 && !Has(aFields, name, false)) continue;
                if (sourceStruct != null && !Has(sourceStruct, name, true)) continue;
                result.Add(row);
            }
            return result;
        }

        public static _FIELDNAMES _allocFieldNames(__Array aStruct)
        {
            var names = new List<string>();
            for (uint i = 1; i <= aStruct.Length; i++) names.Add((string)((__Array)aStruct[i])[1]);
            return new _FIELDNAMES(names);
        }

        public static _FIELDNAMES __allocNames(__Array aNames)
        {
            var names = new List<string>();
            for (uint i = 1; i <= aNames.Length; i++) names.Add(aNames[i].IsSymbol ? aNames[i].ToString() : (string)aNames[i]);
            return new _FIELDNAMES(names);
        }

        /// <summary>
        /// This stub has an empty body and releases nothing.
        /// </summary>
        public static void _freeFieldNames(_FIELDNAMES names) { }

        // ================= settings =================
        public static bool NetErr() => RDDBase.RT_NetErr;
        public static bool NetErr(bool value) { bool old = RDDBase.RT_NetErr; RDDBase.RT_NetErr = value; return old; }
        public static bool SetAnsi() => State.Ansi;
        public static bool SetAnsi(bool value) { bool old = State.Ansi; State.Ansi = value; return old; }
        public static bool SetExclusive() => _exclusive;
        public static bool SetExclusive(bool value) { bool old = _exclusive; _exclusive = value; return old; }
        public static bool SetSoftSeek() => _softSeek;
        public static bool SetSoftSeek(bool value) { bool old = _softSeek; _softSeek = value; return old; }
        public static bool SetUnique() => _unique;
        public static bool SetUnique(bool value) { bool old = _unique; _unique = value; return old; }
        public static uint SetDecimalSep() => State.DecimalSep;
        public static string GetDateFormat() => State.DateFormat;
        /// <summary>
        /// This stub always returns ".NTX", whichever driver the current area or DefaultRdd uses;
        /// the runtime's IndexExt follows the active driver, for example giving a CDX extension
        /// under DBFCDX.
        /// </summary>
        public static string IndexExt() => ".NTX";
        /// <summary>
        /// This stub checks only the exact path with File.Exists. The runtime's File also accepts
        /// wildcards and searches the SET DEFAULT and SET PATH folders, so a bare name found there
        /// gives false here.
        /// </summary>
        public static bool File(string name) => !string.IsNullOrEmpty(name) && System.IO.File.Exists(name);

        // ================= errors and codeblocks =================
        /// <summary>Installs a new error block and returns the one it replaces.</summary>
        public static __Usual ErrorBlock(Codeblock cb)
        {
            var old = _errorBlock;
            _errorBlock = cb == null ? __Usual._NIL : (__Usual)cb;
            return old;
        }

        public static __Usual ErrorBlock() => _errorBlock;

        /// <summary>BREAK: leaves the BEGIN SEQUENCE with the value, which its RECOVER receives.</summary>
        public static __Usual _Break(__Usual value)
        {
            throw new SytarixWrappedException(__Usual.ToObject(value));
        }

        public static __Usual Eval(__Usual block, params __Usual[] args)
        {
            var o = __Usual.ToObject(block);
            if (o is Codeblock cb) return cb.Eval(args ?? new __Usual[0]);
            if (o is ICodeblock icb) return new __Usual(icb.EvalBlock((args ?? new __Usual[0]).Select(a => __Usual.ToObject(a)).ToArray()));
            throw Sytarix.Error.ArgumentError("EVAL", "block", 1, SR.GetString("InvalidArgType"), new __Array(new[] { block }));
        }

        public static bool __CanEval(__Usual u) => __Usual.ToObject(u) is ICodeblock;

        /// <summary>Compiles "{ || expr }" (or a bare expression) into a codeblock.</summary>
        public static Codeblock MCompile(string source) => MacroBlock.Compile(source);
        /// <summary>
        /// This stub returns the codeblock itself without running it, whereas the runtime's MExec
        /// evaluates the compiled macro and returns its result.
        /// </summary>
        public static __Usual MExec(Codeblock cb) => cb;
        public static __Usual Evaluate(string source) => MacroBlock.Compile(source).Eval();

        // ================= arrays =================
        public static __Usual AAdd(__Array a, __Usual value) { a.Add(value); return value; }
        public static uint ALen(__Array a) => a?.Length ?? 0;
        public static __Array ASize(__Array a, uint length) { a.Resize((int)length); return a; }

        public static __Array ADel(__Array a, uint pos)
        {
            for (uint i = pos; i < a.Length; i++) a[i] = a[i + 1];
            if (a.Length > 0) a[a.Length] = __Usual._NIL;
            return a;
        }

        public static __Array AClone(__Usual u)
        {
            if (!u.IsArray) return null;
            var src = (__Array)u;
            var copy = new __Array();
            foreach (var e in src.ToArray()) copy.Add(e.IsArray ? (__Usual)AClone(e) : e);
            return copy;
        }

        /// <summary>AFill(array, value[, start[, count]]).</summary>
        public static __Array AFill(params __Usual[] args)
        {
            var a = (__Array)args[0];
            uint start = args.Length > 2 && !args[2].IsNil ? (uint)args[2] : 1;
            uint count = args.Length > 3 && !args[3].IsNil ? (uint)args[3] : a.Length - start + 1;
            for (uint i = start; i < start + count && i <= a.Length; i++) a[i] = args[1];
            return a;
        }

        /// <summary>AScan(array, value or block[, start[, count]]): position of the first match, 0 when none.</summary>
        public static uint AScan(params __Usual[] args)
        {
            var a = (__Array)args[0];
            if (a == null) return 0;
            uint start = args.Length > 2 && !args[2].IsNil ? (uint)args[2] : 1;
            uint count = args.Length > 3 && !args[3].IsNil ? (uint)args[3] : a.Length - start + 1;
            for (uint i = start; i < start + count && i <= a.Length; i++)
            {
                if (args[1].IsCodeblock ? (bool)Eval(args[1], a[i]) : (a[i].IsObject || args[1].IsObject ? ReferenceEquals(__Usual.ToObject(a[i]), __Usual.ToObject(args[1])) : a[i] == args[1]))
                    return i;
            }
            return 0;
        }

        public static __Array ArrayNew(params __Usual[] dims)
        {
            if (dims == null || dims.Length == 0) return new __Array();
            var a = new __Array((uint)dims[0]);
            if (dims.Length > 1)
                for (uint i = 1; i <= a.Length; i++) a[i] = ArrayNew(dims.Skip(1).ToArray());
            return a;
        }

        /// <summary>Sends a message to every object element of the array.</summary>
        public static __Array ASend(__Array a, string method, params __Usual[] args)
        {
            foreach (var e in a.ToArray())
                if (!e.IsNil) __InternalSend(e, method, args);
            return a;
        }

        // ================= strings and values =================
        public static string AllTrim(string s) => s?.Trim(blankChars) ?? "";
        public static uint Asc(string s) => string.IsNullOrEmpty(s) ? 0u : s[0];
        public static uint At(string search, string target) => (uint)((target ?? "").IndexOf(search ?? "", StringComparison.Ordinal) + 1);
        public static bool InStr(string search, string target) => (target ?? "").IndexOf(search ?? "", StringComparison.Ordinal) >= 0;
        public static string Left(string s, uint n) => s == null ? "" : s.Length <= n ? s : s.Substring(0, (int)n);
        public static string Pad(string s, int len) => (s ?? "").Length >= len ? s.Substring(0, len) : (s ?? "").PadRight(len);
        public static string PadR(object value, __Usual len) => Pad(value is string s ? s : new __Usual(value).ToString(), (int)len);

        public static uint Len(__Usual u)
        {
            if (u.IsString) return (uint)((string)u).Length;
            if (u.IsArray) return ((__Array)u).Length;
            return 0;
        }

        /// <summary>SubStr(text, start[, count]): 1-based; a negative start counts from the end.</summary>
        public static string SubStr(params __Usual[] args)
        {
            var s = (string)args[0] ?? "";
            int start = (int)args[1];
            if (start < 0) start = s.Length + start + 1;
            if (start == 0) start = 1;
            if (start > s.Length) return "";
            int count = args.Length > 2 && !args[2].IsNil ? (int)args[2] : s.Length - start + 1;
            count = Math.Max(0, Math.Min(count, s.Length - start + 1));
            return s.Substring(start - 1, count);
        }

        /// <summary>Str(number[, length[, decimals]]): right-aligned, '*' filled when it does not fit.</summary>
        public static string Str(params __Usual[] args)
        {
            double d = (double)args[0];
            int dec = args.Length > 2 && !args[2].IsNil ? (int)args[2]
                : args[0].IsFloat ? (args[0].Value is __VOFloat f && f.Decimals > 0 ? f.Decimals : (int)State.Decimals) : 0;
            int len = args.Length > 1 && !args[1].IsNil ? (int)args[1] : (args[0].IsFloat ? State.Digits + (dec > 0 ? dec + 1 : 0) : 10);
            var s = d.ToString("F" + Math.Max(dec, 0), CultureInfo.InvariantCulture);
            if (len > 0 && s.Length > len) return new string('*', len);
            return len > 0 ? s.PadLeft(len) : s;
        }

        public static string Str3(__VOFloat f, uint len, uint dec) => Str(f, len, dec);
        public static string NTrim(__Usual u) => Str(u).Trim();
        public static __Symbol String2Symbol(string s) => new __Symbol(s);
        public static string Symbol2String(__Symbol s) => s?.ToString() ?? "";
        public static bool IsString(__Usual u) => u.IsString;
        public static bool IsSymbol(__Usual u) => u.IsSymbol;
        public static bool IsLong(__Usual u) => u.IsLong;
        public static bool IsObject(__Usual u) => u.IsObject;
        public static bool IsCodeblock(__Usual u) => u.IsCodeblock;

        /// <summary>Empty(): NIL, "", blanks, 0, .F., the empty date, an empty array or a null object.</summary>
        public static bool Empty(__Usual u)
        {
            if (u.IsNil) return true;
            var o = __Usual.ToObject(u);
            switch (o)
            {
                case null: return true;
                case string s: return s.Trim(blankChars).Length == 0;
                case bool b: return !b;
                case __VODate d: return d.IsEmpty;
                case __Array a: return a.Length == 0;
                case __Symbol y: return y.ToString().Length == 0;
                case IntPtr p: return p == IntPtr.Zero;
            }
            return u.IsNumeric && (double)u == 0;
        }

        public static void Default(ref __Usual u, __Usual value) { if (u.IsNil) u = value; }

        public static bool IsInstanceOfUsual(__Usual u, string className)
        {
            for (var t = __Usual.ToObject(u)?.GetType(); t != null; t = t.BaseType)
                if (string.Equals(t.Name, className, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }

        private const BindingFlags MemberFlags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase;

        /// <summary>Reads an exported variable (property or field) by name.</summary>
        public static __Usual IVarGet(object o, string name)
        {
            if (o == null) throw Sytarix.Error.ArgumentError("IVARGET", "oObject", 1, SR.GetString("InvalidArgValue"), new __Array(new __Usual[] { name }));
            var t = o.GetType();
            var p = t.GetProperty(name, MemberFlags);
            if (p != null) return new __Usual(p.GetValue(o, null));
            var f = t.GetField(name, MemberFlags);
            if (f != null) return new __Usual(f.GetValue(o));
            throw new Sytarix.Error("No exported variable " + name + " in " + t.Name);
        }

        public static __Usual IVarGet(__Usual o, string name) => IVarGet(__Usual.ToObject(o), name);

        public static __Usual IVarPut(object o, string name, __Usual value)
        {
            var t = o.GetType();
            var p = t.GetProperty(name, MemberFlags);
            if (p != null && p.CanWrite) { p.SetValue(o, ConvertTo(value, p.PropertyType), null); return value; }
            var f = t.GetField(name, MemberFlags);
            if (f != null) { f.SetValue(o, ConvertTo(value, f.FieldType)); return value; }
            throw new Sytarix.Error("No exported variable " + name + " in " + t.Name);
        }

        public static __Usual IVarPut(__Usual o, string name, __Usual value) => IVarPut(__Usual.ToObject(o), name, value);

        private static object ConvertTo(__Usual value, Type t) => t == typeof(__Usual) ? value : value.ToType(t, CultureInfo.InvariantCulture);

        public static bool IsMethod(object o, string name) => o != null && o.GetType().GetMethods(MemberFlags).Any(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>Calls a method by name; a method taking __Usual[] gets the arguments as they are.</summary>
        public static __Usual __InternalSend(__Usual target, string name, params __Usual[] args) => __InternalSend(__Usual.ToObject(target), name, args);

        public static __Usual __InternalSend(object o, string name, params __Usual[] args)
        {
            args = args ?? new __Usual[0];
            if (o == null) throw new Sytarix.Error("Send " + name + " to NIL");
            if (o is Exception ex && string.Equals(name, "Throw", StringComparison.OrdinalIgnoreCase)) throw ex;
            foreach (var m in o.GetType().GetMethods(MemberFlags).Where(m => string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase)))
            {
                var ps = m.GetParameters();
                object result;
                if (ps.Length == 1 && ps[0].ParameterType == typeof(__Usual[])) result = m.Invoke(o, new object[] { args });
                else if (ps.Length == args.Length) result = m.Invoke(o, ps.Select((p, i) => ConvertTo(args[i], p.ParameterType)).ToArray());
                else continue;
                return m.ReturnType == typeof(void) ? __Usual._NIL : new __Usual(result);
            }
            throw new Sytarix.Error("No method " + name + " in " + o.GetType().Name);
        }

        /// <summary>Send(object, symbol, args...).</summary>
        public static __Usual Send(params __Usual[] args) => __InternalSend(args[0], args[1].ToString(), args.Skip(2).ToArray());

        private static readonly Dictionary<uint, string> Messages = new Dictionary<uint, string>
        {
            { 5205u, "Invalid file argument" },
            { 5207u, "Invalid NEXT argument" },
            { 5208u, "NEXT must be at least 1" },
            { 5211u, "Invalid field argument" },
            { 5212u, "Record not locked" },
            { 5216u, "Invalid field list" },
            { 5217u, "Source file not found" },
            { 5218u, "Cannot go to the top of the file" },
            { 5219u, "GoTop failed" },
            { 5220u, "Seek failed" },
            { 5225u, "Record lock failed" },
            { 5230u, "Locate failed" },
            { 5251u, "Data width error" },
            { 5257u, "Data type error" },
            { 5260u, "Operation refused by a client" },
            { 5261u, "Notification abort" },
            { 5264u, "No key expression or codeblock given" },
            { 5265u, "No index file or order name given" },
            { 5266u, "Invalid parameter array" },
        };

        /// <summary>Runtime message text by number.</summary>
        public static string __CavoStr(uint id) => Messages.TryGetValue(id, out var s) ? s : "Message " + id;

        public static string VO_Sprintf(uint id, params object[] args)
        {
            var s = __CavoStr(id);
            return args == null || args.Length == 0 ? s : string.Format(CultureInfo.CurrentCulture, s, args);
        }

        public static void _DebOut32(__Psz text) { System.Diagnostics.Debug.WriteLine(text.ToString()); }

        /// <summary>Splits "@flags picture" into its function flags and the template part.</summary>
        internal static string ParsePictureFunctions(string picture, ref TransformFunc bits)
        {
            bits = TransformFunc.None;
            picture = picture ?? "";
            if (!picture.StartsWith("@", StringComparison.Ordinal)) return picture;
            int space = picture.IndexOf(' ');
            string flags = space < 0 ? picture.Substring(1) : picture.Substring(1, space - 1);
            string rest = space < 0 ? "" : picture.Substring(space + 1);
            foreach (char c in flags.ToUpperInvariant())
            {
                switch (c)
                {
                    case 'B': bits |= TransformFunc.Left; break;
                    case 'C': bits |= TransformFunc.Credit; break;
                    case 'X': bits |= TransformFunc.Debit; break;
                    case '(': bits |= TransformFunc.ParenLeft; break;
                    case ')': bits |= TransformFunc.ParenRight; break;
                    case '!': bits |= TransformFunc.Upper; break;
                    case 'Z': bits |= TransformFunc.ZeroBlank; break;
                    case 'E': bits |= TransformFunc.British; break;
                    case 'D': bits |= TransformFunc.Date; break;
                    case 'R': bits |= TransformFunc.NonTemplate; break;
                }
            }
            return rest;
        }
    }

    /// <summary>
    /// A codeblock compiled from macro text at run time. It handles the expressions the runtime
    /// builds itself: a field name of the current area, a quoted string, a number, .T./.F. or NIL.
    /// </summary>
    internal sealed class MacroBlock : Codeblock
    {
        private readonly Func<__Usual> _body;
        private MacroBlock(Func<__Usual> body) : base(0) { _body = body; }
        public override __Usual Eval(params __Usual[] args) => _body();

        /// <summary>
        /// Unlike the runtime's macro compiler, which compiles any expression, this stub accepts
        /// only NIL, .T./.F., a quoted string, a number, or a single field name with an optional
        /// alias prefix. Any other text throws at compile time, and a field name that is not found
        /// throws only when the block is evaluated.
        /// </summary>
        public static MacroBlock Compile(string source)
        {
            var s = (source ?? "").Trim();
            var m = Regex.Match(s, @"^\{\s*\|[^|]*\|(.*)\}$", RegexOptions.Singleline);
            if (m.Success) s = m.Groups[1].Value.Trim();
            if (s.Length == 0 || s.Equals("NIL", StringComparison.OrdinalIgnoreCase)) return new MacroBlock(() => __Usual._NIL);
            if (s.Equals(".T.", StringComparison.OrdinalIgnoreCase)) return new MacroBlock(() => true);
            if (s.Equals(".F.", StringComparison.OrdinalIgnoreCase)) return new MacroBlock(() => false);
            if (s.Length >= 2 && (s[0] == '"' || s[0] == '\'') && s[s.Length - 1] == s[0])
            {
                var text = s.Substring(1, s.Length - 2);
                return new MacroBlock(() => text);
            }
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d)) return new MacroBlock(() => d);
            var field = Regex.Match(s, @"^(?:_FIELD->|FIELD->|[A-Za-z_][A-Za-z0-9_]*->)?([A-Za-z_][A-Za-z0-9_]*)$");
            if (field.Success)
            {
                var name = field.Groups[1].Value;
                return new MacroBlock(() =>
                {
                    __Usual v = default(__Usual);
                    uint pos = Functions.FieldPos(name);
                    if (pos == 0 || !Functions.VODBFieldGet(pos, ref v))
                        throw new Sytarix.Error("Unknown variable or field: " + name);
                    return v;
                });
            }
            throw new Sytarix.Error("Macro expression not supported: " + s);
        }
    }
}
