// Stands in for the Sytarix VO class library's DataServer (Sytarix.VO): the base of DbServer, with
// the status/error state and client notification that DbServer's methods use. The members a table
// server must supply are abstract here; DbServer (026 and stubs/Sytarix/DbServer.Runtime.cs) gives them.
using System;
using System.Collections.Generic;
using Sytarix;
using Sytarix.Internal;

namespace Sytarix.VO
{
    /// <summary>A named status or prompt: symbol name, caption, description and help context.</summary>
    public class HyperLabel
    {
        public HyperLabel(params __Usual[] args)
        {
            __Usual Arg(int i) => args != null && i < args.Length ? args[i] : __Usual._NIL;
            NameSym = Arg(0).IsSymbol ? (__Symbol)Arg(0) : new __Symbol((string)Arg(0));
            Caption = Arg(1).IsNil ? NameSym.ToString() : Arg(1).ToString();
            Description = Arg(2).IsNil ? Caption : Arg(2).ToString();
            HelpContext = Arg(3).IsNil ? "" : Arg(3).ToString();
        }

        public __Symbol NameSym { get; }
        public string Name => NameSym.ToString();
        public string Caption { get; }
        public string Description { get; }
        public string HelpContext { get; }
        public override string ToString() => Description;
    }

    public abstract class DataServer
    {
        /// <summary>Last status (a HyperLabel), or NIL.</summary>
        protected __Usual oHLStatus;
        /// <summary>Clients that get notifications (objects with a Notify method).</summary>
        protected List<object> aClients = new List<object>();

        /// <summary>The status of the last operation.</summary>
        public virtual __Usual Status
        {
            get => oHLStatus;
            set => oHLStatus = value;
        }

        public void RegisterClient(object client) { if (!aClients.Contains(client)) aClients.Add(client); }

        /// <summary>
        /// Tells every client about a change (kind[, description]). A client can refuse an
        /// intent-to-... notification by returning false; the result is true when none refused.
        /// </summary>
        public virtual __Usual Notify(params __Usual[] args)
        {
            bool ok = true;
            foreach (var client in aClients.ToArray())
            {
                if (!SytarixRTFuncs.Functions.IsMethod(client, "Notify")) continue;
                var r = SytarixRTFuncs.Functions.__InternalSend(client, "Notify", args);
                if (r.IsLogic && !(bool)r) ok = false;
            }
            return ok;
        }

        /// <summary>Records a status: (method symbol, description, caption).</summary>
        protected void __SetStatusHL(__Usual symMethod, __Usual description, __Usual caption)
        {
            oHLStatus = new __Usual(new HyperLabel(symMethod, caption, description));
        }

        /// <summary>The status that describes an error.</summary>
        protected HyperLabel __GenerateStatusHL(Error error)
        {
            var text = error?.Message ?? "";
            return new HyperLabel(new __Symbol(string.IsNullOrEmpty(error?.FuncSym) ? "ERROR" : error.FuncSym), text, text);
        }

        public abstract __Usual RecSize { get; }
        public abstract __Usual Retries { get; set; }
        public abstract __Usual RelationChildren { get; set; }
        public abstract __Usual RLockList { get; }
        public abstract __Usual Scope { get; set; }
        public abstract __Usual SelectionWorkArea { get; }
        public abstract __Usual Shared { get; }
        public abstract __Usual TableExt { get; }
        public abstract __Usual WhileBlock { get; set; }
        public abstract __Usual WorkArea { get; }
        public abstract __Usual DBStruct { get; }
        public abstract __Usual ErrInfo { get; }
        public abstract __Usual RLOCK(params __Usual[] args);
        public abstract __Usual FieldGetFormatted(params __Usual[] args);
        public abstract __Usual RDDINFO(params __Usual[] args);
        public abstract __Usual Recall(params __Usual[] args);
        public abstract __Usual CreateOrder(params __Usual[] args);
        public abstract __Usual GetArray(params __Usual[] a);
        public abstract __Usual BLOBDirectPut(params __Usual[] a);
        public abstract __Usual BLOBGet(params __Usual[] a);
        public abstract __Usual BLOBImport(params __Usual[] a);
        public abstract __Usual BLOBExport(params __Usual[] args);
        public abstract __Usual BLOBRootGet(params __Usual[] a);
        public abstract __Usual BLOBRootPut(params __Usual[] a);
        public abstract __Usual BLOBRootUnlock(params __Usual[] a);
        public abstract __Usual LockSelection(params __Usual[] a);
        public abstract __Usual LockCurrentRecord(params __Usual[] args);
        public abstract __Usual ClearLocate(params __Usual[] args);
        public abstract __Usual Info(params __Usual[] args);
        public abstract __Usual Relation(params __Usual[] a);
        public abstract DataField __BuildDataField(__Array aArray);
        public abstract bool __DbServerEval(__Usual uBlock, __Usual uCobFor, __Usual uCobWhile, __Usual nNext, __Usual nRecno, bool lRest, bool lCC, bool lCCUpdate);
        public abstract void __AcceptSelectiveRelation(DbServer oDBParent, uint wParentWorkArea, __Usual cbSelection);
        public abstract void __ClearChildRelation(DbServer oChild);
        public abstract void __ClearLocks();
        public abstract void __NotifyBufferFlush();
    }
}
