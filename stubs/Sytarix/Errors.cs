// Stands in for the Sytarix xBase runtime's error objects: Sytarix.Error, Sytarix.VO.DbError,
// Sytarix.Internal.SytarixWrappedException, the RDD error record Sytarix.Runtime.ErrorInfo and
// the process-wide runtime settings Sytarix.Runtime.State.
using System;
using System.Collections.Generic;
using System.Text;
using Sytarix.Runtime;

namespace Sytarix
{
    /// <summary>An xBase error object; it is an exception so it can be thrown as it is.</summary>
    public class Error : Exception
    {
        public uint GenCode;
        public uint SubCode;
        public uint Severity;
        public int OsCode;
        public string SubSystem = "";
        public string FuncSym = "";
        public string Operation = "";
        public string Description = "";
        public string FileName = "";
        public string ArgName = "";
        public __Usual Arg;
        public __Array Args;
        public bool CanDefault;
        public bool CanRetry;
        public bool CanSubstitute;
        public int Tries;
        public __Usual MethodSelf;

        public Error() { }
        public Error(string description) : base(description) { Description = description; }
        public Error(string description, Exception inner) : base(description, inner) { Description = description; }

        public override string Message
        {
            get
            {
                var sb = new StringBuilder(string.IsNullOrEmpty(Description) ? base.Message : Description);
                if (!string.IsNullOrEmpty(FileName)) sb.Append(" (").Append(FileName).Append(')');
                if (!string.IsNullOrEmpty(Operation)) sb.Append(" [").Append(Operation).Append(']');
                if (!string.IsNullOrEmpty(SubSystem) || GenCode != 0) sb.Append(" ").Append(SubSystem).Append('/').Append(GenCode).Append('/').Append(SubCode);
                if (InnerException != null && InnerException.Message != Description) sb.Append(": ").Append(InnerException.Message);
                return sb.ToString();
            }
        }

        /// <summary>Turns a CLR exception into an xBase error that keeps it as its inner exception.</summary>
        public static Error _WrapRawException(Exception e)
        {
            if (e is Error err) return err;
            return new Error(e.Message, e) { SubSystem = "BASE", Severity = 2 };
        }

        public static Error ArgumentError(string funcName, string argName, int argNum, string description, __Array args)
        {
            return new Error(description) { FuncSym = funcName, ArgName = argName, Args = args, GenCode = (uint)GenCodes.EG_ARG, SubSystem = "BASE", Severity = 2 };
        }

        /// <summary>Builds an error from the runtime's RDD error record.</summary>
        public static Error FromErrorInfo(ErrorInfo info)
        {
            var text = info.Description;
            if (string.IsNullOrEmpty(text))
                text = info.InnerExcept?.Message ?? ("RDD error " + ((GenCodes)info.GenCode) + "/" + info.SubCode);
            return new Error(text, info.InnerExcept)
            {
                GenCode = info.GenCode, SubCode = info.SubCode, Severity = info.Severity, OsCode = (int)info.OsCode,
                SubSystem = info.SubSystem ?? "", Operation = info.Operation ?? "", FileName = info.FileName ?? "",
                CanDefault = info.CanDefault, CanRetry = info.CanRetry, CanSubstitute = info.CanSubstitute, Tries = (int)info.Tries
            };
        }
    }
}

namespace Sytarix.VO
{
    /// <summary>Error raised by a DbServer method: (server, method symbol, gencode, description[, arg, argname]).</summary>
    public class DbError : Error
    {
        public DbError(params __Usual[] args)
            : base(args != null && args.Length > 3 ? (string)args[3] : "Database error")
        {
            if (args == null) return;
            if (args.Length > 0) MethodSelf = args[0];
            if (args.Length > 1) FuncSym = args[1].ToString();
            if (args.Length > 2) GenCode = (uint)args[2];
            if (args.Length > 4) Arg = args[4];
            if (args.Length > 5) ArgName = (string)args[5];
            SubSystem = "DBSERVER";
            Severity = 2;
        }

        public override string Message => Description + (string.IsNullOrEmpty(FuncSym) ? "" : " (" + FuncSym + (Arg.IsNil ? "" : ": " + Arg.ToString()) + ")");
    }
}

namespace Sytarix.Internal
{
    /// <summary>Carries a thrown xBase value (usually an Error) as a CLR exception.</summary>
    public class SytarixWrappedException : Exception
    {
        public object value;

        public SytarixWrappedException(object value)
            : base(value is Exception e ? e.Message : value?.ToString(), value as Exception ?? new Exception(value?.ToString() ?? "NIL"))
        {
            this.value = value;
        }
    }

    /// <summary>Bookkeeping for BEGIN SEQUENCE blocks.</summary>
    public static class CompilerServices
    {
        [ThreadStatic] private static int _depth;
        public static void EnterBeginSequence() { _depth++; }
        public static void ExitBeginSequence() { if (_depth > 0) _depth--; }

        /// <summary>An unmanaged ANSI copy of the text; the list keeps it until String2PszRelease frees it.</summary>
        public static IntPtr String2Psz(string s, List<IntPtr> keep)
        {
            var p = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(s ?? "");
            keep?.Add(p);
            return p;
        }

        public static void String2PszRelease(List<IntPtr> keep)
        {
            if (keep == null) return;
            foreach (var p in keep) System.Runtime.InteropServices.Marshal.FreeHGlobal(p);
            keep.Clear();
        }
    }
}

namespace Sytarix.Runtime
{
    public enum Severity : uint { Warning = 1, Error = 2, Catastrophic = 3, Recoverable = 1 }

    /// <summary>The RDD's error record, filled by a driver and turned into an Error by the caller.</summary>
    public class ErrorInfo
    {
        public string SubSystem;
        public uint Severity;
        public uint GenCode;
        public uint SubCode;
        public uint OsCode;
        public string FileName;
        public string Operation;
        public object Arg;
        public uint ArgType;
        public Type ArgTypeType;
        public object[] Args;
        public string Description;
        public bool CanDefault;
        public bool CanRetry;
        public bool CanSubstitute;
        public uint Tries;
        public Exception InnerExcept;

        public void Clear()
        {
            SubSystem = null; Arg = null; ArgType = 0; ArgTypeType = null; Args = null; Severity = 0; GenCode = 0; SubCode = 0; OsCode = 0; FileName = null; Operation = null;
            Description = null; CanDefault = false; CanRetry = false; CanSubstitute = false; Tries = 0; InnerExcept = null;
        }
    }

    /// <summary>Runtime settings shared by the whole process (SET DECIMALS, SET DIGITS, the RDD code page, ...).</summary>
    public static class State
    {
        public static uint DecimalSep = '.';
        public static uint ThousandSep = ',';
        public static int Digits = 10;
        public static uint Decimals = 2;
        public static bool Science = false;
        public static bool Deleted = false;
        public static bool Ansi = true;
        public static string Default = "";
        public static string DateFormat = "MM/DD/YYYY";
        public static uint RddCodePage = 0;

        [ThreadStatic] private static ErrorInfo _errInfo;
        public static ErrorInfo ErrInfo => _errInfo ?? (_errInfo = new ErrorInfo());

        /// <summary>Compares the first len bytes of two keys as unsigned bytes.</summary>
        public static int StringCompare(byte[] lhs, byte[] rhs, uint len)
        {
            for (int i = 0; i < len; i++)
            {
                int a = i < lhs.Length ? lhs[i] : 0x20, b = i < rhs.Length ? rhs[i] : 0x20;
                if (a != b) return a < b ? -1 : 1;
            }
            return 0;
        }
    }
}
