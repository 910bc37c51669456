// Stands in for the part of the Sytarix VO class library's DbServer (Sytarix.VO) that the first
// commit does not hold (026 holds the rest): opening the table in a work area of its own, moving
// the record pointer, reading fields, the deleted flag, closing, error and notification handling.
using System;
using Sytarix;
using Sytarix.Internal;
using static SytarixRTFuncs.Functions;

namespace Sytarix.VO
{
    public partial class DbServer
    {
        private const int NotifyRecordChange = 4;
        private const int NotifyGoTop = 5;
        private const int NotifyClose = 13;

        /// <summary>Field count of the open table.</summary>
        protected uint wFieldCount;
        /// <summary>DataField objects built on demand, one slot per field.</summary>
        protected __Array aDataFields;
        /// <summary>Record locked last by the scope scan, 0 for none.</summary>
        protected uint nLastLock;
        private bool lOpen;

        /// <summary>
        /// DbServer(cFile[, lShareMode[, lReadOnlyMode[, cDriver[, aRDD]]]]): opens the table in a new
        /// work area. A table that cannot be opened raises the error through Error().
        /// </summary>
        [ClipperCallingConvention("oFile", "lShareMode", "lReadOnlyMode", "xDriver", "aRDD")]
        public DbServer(params __Usual[] a)
        {
            __Usual Arg(int i) => a != null && i < a.Length ? a[i] : __Usual._NIL;
            __Usual oFile = Arg(0), lShareMode = Arg(1), lReadOnlyMode = Arg(2), xDriver = Arg(3), aRDDs = Arg(4);
            lErrorFlag = false;
            aRelationChildren = new __Array();
            aClients.Clear();
            nReTries = 1;

            string cFile = IsInstanceOfUsual(oFile, "FILESPEC") ? ((FileSpec)__Usual.ToObject(oFile)).FullPath : (string)oFile;
            oFileSpec = new FileSpec(cFile);
            lShared = lShareMode.IsNil ? !SetExclusive() : (bool)lShareMode;
            lReadOnly = !lReadOnlyMode.IsNil && (bool)lReadOnlyMode;
            aRdds = __RddList(xDriver, aRDDs);
            cRDDName = (string)aRdds[aRdds.Length];

            uint oldArea = VODBGetSelect();
            try
            {
                var alias = __UniqueAlias(cFile);
                if (!VODBUseArea(true, __AllocRddList(aRdds), cFile, alias, lShared, lReadOnly))
                {
                    var error = ErrorBuild(_VODBErrInfoPtr());
                    if (string.IsNullOrEmpty(error.FileName)) error.FileName = cFile;
                    VODBSetSelect((int)oldArea);
                    this.Error(new __Usual((object)error), (__Usual)new __Symbol("INIT"));
                    return;
                }
                wWorkArea = VODBGetSelect();
                symAlias = new __Symbol(alias);
                wFieldCount = FCount();
                aStruct = DBStruct();
                aDataFields = new __Array(wFieldCount);
                lOpen = true;
            }
            finally
            {
                VODBSetSelect((int)oldArea);
            }
        }

        private bool Select(ref uint oldArea)
        {
            if (!lOpen)
            {
                this.Error(new __Usual((object)new DbError(new __Usual(this), (__Usual)new __Symbol("DBSERVER"), (__Usual)35, (__Usual)"Table is not open")));
                return false;
            }
            return VODBSelect(wWorkArea, ref oldArea);
        }

        /// <summary>Runs op in the server's work area; a driver failure goes to Error() with the method name.</summary>
        private __Usual InArea(string method, Func<__Usual> op, __Usual onError)
        {
            uint oldArea = 0;
            lErrorFlag = false;
            if (!Select(ref oldArea)) return onError;
            try
            {
                return op();
            }
            catch (Exception ex)
            {
                var value = ex is SytarixWrappedException w ? w.value : ex;
                oErrorInfo = new __Usual(value);
                this.Error(oErrorInfo, (__Usual)new __Symbol(method));
                return onError;
            }
            finally
            {
                VODBSetSelect((int)oldArea);
            }
        }

        private static void Check(bool ok)
        {
            if (!ok) throw ErrorBuild(_VODBErrInfoPtr());
        }

        /// <summary>Number of records in the table.</summary>
        public virtual __Usual RecCount => InArea("RECCOUNT", () => VODBLastRec(), 0);
        public virtual __Usual LastRec => RecCount;
        public virtual __Usual RecNo => InArea("RECNO", () => VODBRecno(), 0);
        public virtual __Usual EOF => InArea("EOF", () => VODBEof(), true);
        public virtual __Usual BOF => InArea("BOF", () => VODBBof(), true);
        public virtual __Usual FCount => wFieldCount;
        public virtual __Usual Alias => symAlias?.ToString() ?? "";
        public virtual __Usual FileSpec => new __Usual(oFileSpec);

        /// <summary>Whether the current record is marked deleted.</summary>
        public virtual __Usual Deleted => InArea("DELETED", () => VODBDeleted(), false);

        /// <summary>GoTo(nRecord): positions on a record number; past the last record gives EOF.</summary>
        [ClipperCallingConvention("nRecordNumber")]
        public virtual __Usual GoTo(params __Usual[] a)
        {
            var n = a != null && a.Length > 0 ? a[0] : __Usual._NIL;
            return InArea("GOTO", () => { Check(VODBGoTo(n)); Notify(NotifyRecordChange); return true; }, false);
        }

        [ClipperCallingConvention()]
        public virtual __Usual GoTop(params __Usual[] a) => InArea("GOTOP", () => { Check(VODBGoTop()); Notify(NotifyGoTop); return true; }, false);

        [ClipperCallingConvention()]
        public virtual __Usual GoBottom(params __Usual[] a) => InArea("GOBOTTOM", () => { Check(VODBGoBottom()); Notify(NotifyRecordChange); return true; }, false);

        [ClipperCallingConvention("nRecordCount")]
        public virtual __Usual Skip(params __Usual[] a)
        {
            int n = a != null && a.Length > 0 && !a[0].IsNil ? (int)a[0] : 1;
            return InArea("SKIP", () => { Check(VODBSkip(n)); Notify(NotifyRecordChange); return true; }, false);
        }

        /// <summary>FIELDGET(uField): the value of a field (name, symbol or position) of the current record; an unknown field raises a DbError.</summary>
        [ClipperCallingConvention("uField")]
        public virtual __Usual FIELDGET(params __Usual[] a)
        {
            var uField = a != null && a.Length > 0 ? a[0] : __Usual._NIL;
            return InArea("FIELDGET", () =>
            {
                uint pos = SytarixVORDDClasses.Functions.__GetFldPos(uField, wFieldCount);
                if (pos == 0)
                    throw new DbError(new __Usual(this), (__Usual)new __Symbol("FIELDGET"), (__Usual)BadArgumentErrorCode, (__Usual)__CavoStr(BadFieldMessage), uField, (__Usual)"uField");
                __Usual value = default(__Usual);
                Check(VODBFieldGet(pos, ref value));
                return value;
            }, __Usual._NIL);
        }

        /// <summary>Closes the table and frees its work area.</summary>
        [ClipperCallingConvention()]
        public virtual __Usual Close(params __Usual[] a)
        {
            if (!lOpen) return true;
            var r = InArea("CLOSE", () =>
            {
                Notify(NotifyClose);
                Check(VODBCloseArea());
                return true;
            }, false);
            lOpen = false;
            // A closed server owns no work area: its finalizer (026) would otherwise close the
            // area that a table opened later has been given.
            wWorkArea = 0;
            return r;
        }

        [ClipperCallingConvention()]
        public virtual __Usual UnLock(params __Usual[] a)
        {
            var n = a != null && a.Length > 0 ? a[0] : __Usual._NIL;
            return InArea("UNLOCK", () => { Check(VODBUnlock(n)); return true; }, false);
        }

        /// <summary>
        /// Error(oError, symMethod): records the error; with an error block installed it gets the
        /// error, else a DbError is thrown as it is and any other error value leaves wrapped in a
        /// SytarixWrappedException.
        /// </summary>
        [ClipperCallingConvention("oError", "symMethod")]
        public virtual __Usual Error(params __Usual[] a)
        {
            var oError = a != null && a.Length > 0 ? a[0] : __Usual._NIL;
            var symMethod = a != null && a.Length > 1 ? a[1] : __Usual._NIL;
            var error = __Usual.ToObject(oError) as Error;
            if (error != null && string.IsNullOrEmpty(error.FuncSym) && symMethod.IsSymbol) error.FuncSym = symMethod.ToString();
            lErrorFlag = true;
            oErrorInfo = oError;
            oHLStatus = error != null ? new __Usual(__GenerateStatusHL(error)) : oError;
            var block = ErrorBlock();
            if (!block.IsNil) return Eval(block, oError);
            if (error is DbError) throw error;
            throw new SytarixWrappedException(__Usual.ToObject(oError));
        }

        /// <summary>Notifies clients unless notifications are suspended.</summary>
        public virtual __Usual __Notify(params __Usual[] a) => siSuspendNotification > 0 ? (__Usual)true : Notify(a);

        /// <summary>Ends a concurrency-controlled operation: in manual mode nothing is kept, otherwise the record lock is released.</summary>
        protected virtual bool __ProcessConcurrency(bool success)
        {
            if (nEffectiveCCMode <= 1u || lReadOnly) return true;
            return VODBUnlock(__Usual._NIL);
        }

        /// <summary>Writes a pending record buffer (none is kept by this server).</summary>
        protected virtual void __OptimisticFlush() { VODBCommit(); }
        protected virtual void __OptimisticFlushNoLock() { }

        /// <summary>Locks the current record for a write and reports whether it holds.</summary>
        protected virtual bool __RLockVerify()
        {
            if (lReadOnly) return false;
            return VODBRLock((__Usual)VODBRecno());
        }

        public override string ToString() => oFileSpec?.FullPath ?? base.ToString();
    }
}
