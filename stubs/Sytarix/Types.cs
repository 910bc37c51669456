// Stands in for the Sytarix xBase runtime's value types (namespace Sytarix): FLOAT (__VOFloat),
// DATE (__VODate), SYMBOL (__Symbol), ARRAY (__Array), PSZ (__Psz), CODEBLOCK (Codeblock) and the
// attributes the compiled xBase code carries.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Sytarix
{
    public struct __VOFloat : Sytarix.Runtime.IFloat
    {
        double Sytarix.Runtime.IFloat.Value => Value;
        int Sytarix.Runtime.IFloat.Digits => Digits;
        int Sytarix.Runtime.IFloat.Decimals => Decimals;
        public readonly double Value;
        public readonly int Digits;
        public readonly int Decimals;

        public __VOFloat(double value, int digits, int decimals)
        {
            Value = value;
            Digits = digits;
            Decimals = decimals;
        }

        public static implicit operator double(__VOFloat f) => f.Value;
        public static implicit operator __VOFloat(double d) => new __VOFloat(d, 0, 0);
        public override string ToString() => Value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>A date; day number 0 is the empty date.</summary>
    public struct __VODate : Sytarix.Runtime.IDate
    {
        DateTime Sytarix.Runtime.IDate.Value => ToDateTime();
        private static readonly DateTime Epoch = new DateTime(1, 1, 1);
        // Julian day number of 0001-01-01.
        private const int EpochJulian = 1721426;
        private readonly int _julian;

        public __VODate(int julianDay) { _julian = julianDay; }
        public __VODate(DateTime dt) { _julian = dt == DateTime.MinValue ? 0 : (int)(dt.Date - Epoch).TotalDays + EpochJulian; }
        public __VODate(int year, int month, int day) : this(new DateTime(year, month, day)) { }

        public int JulianDay => _julian;
        public bool IsEmpty => _julian == 0;
        public DateTime ToDateTime() => _julian == 0 ? DateTime.MinValue : Epoch.AddDays(_julian - EpochJulian);

        public override string ToString() => _julian == 0 ? "" : ToDateTime().ToString("d", CultureInfo.CurrentCulture);
    }

    public sealed class __Symbol
    {
        private readonly string _name;
        public __Symbol(string name) { _name = name?.ToUpperInvariant(); }
        public override string ToString() => _name ?? "";
        public override bool Equals(object obj) => obj is __Symbol s && s._name == _name;
        public override int GetHashCode() => _name?.GetHashCode() ?? 0;
        public static implicit operator string(__Symbol s) => s?._name;
    }

    public sealed class __Array
    {
        private readonly List<__Usual> _items;
        public __Array() { _items = new List<__Usual>(); }
        public __Array(__Usual[] items) { _items = new List<__Usual>(items ?? new __Usual[0]); }
        public __Array(uint length) { _items = new List<__Usual>(new __Usual[length]); }

        public uint Length => (uint)_items.Count;
        /// <summary>Elements are numbered from 1.</summary>
        public __Usual this[int index] { get => _items[index - 1]; set => _items[index - 1] = value; }
        public __Usual this[uint index] { get => _items[(int)index - 1]; set => _items[(int)index - 1] = value; }
        public void Add(__Usual u) => _items.Add(u);
        /// <summary>Element by 0-based index.</summary>
        public __Usual __GetElement(params int[] index)
        {
            var u = _items[index[0]];
            for (int i = 1; i < index.Length; i++) u = ((__Array)u).__GetElement(index[i]);
            return u;
        }
        public void __SetElement(__Usual value, int index) => _items[index] = value;
        public void Resize(int length)
        {
            if (length < _items.Count) _items.RemoveRange(length, _items.Count - length);
            while (_items.Count < length) _items.Add(__Usual._NIL);
        }
        public __Usual[] ToArray() => _items.ToArray();
    }

    public struct __Psz
    {
        private readonly string _s;
        public __Psz(string s) { _s = s; }
        public __Psz(IntPtr p) { _s = p == IntPtr.Zero ? null : System.Runtime.InteropServices.Marshal.PtrToStringAnsi(p); }
        public override string ToString() => _s ?? "";
    }

    public interface ICodeblock
    {
        object EvalBlock(params object[] args);
    }

    /// <summary>Compiled codeblock: a subclass implements Eval.</summary>
    public abstract class Codeblock : ICodeblock
    {
        private readonly int _pcount;
        protected Codeblock(int pcount) { _pcount = pcount; }
        public abstract __Usual Eval(params __Usual[] args);

        public object EvalBlock(params object[] args)
        {
            var a = new __Usual[args?.Length ?? 0];
            for (int i = 0; i < a.Length; i++) a[i] = new __Usual(args[i]);
            return __Usual.ToObject(Eval(a));
        }

        /// <summary>Argument n of the block, NIL when not passed.</summary>
        public static __Usual _BlockArg(__Usual[] args, int n) => args != null && n < args.Length ? args[n] : __Usual._NIL;
    }
}

namespace Sytarix.Internal
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor)]
    public sealed class ClipperCallingConventionAttribute : Attribute
    {
        public ClipperCallingConventionAttribute(params string[] parameterNames) { ParameterNames = parameterNames; }
        public string[] ParameterNames { get; }
    }

    /// <summary>Default of an xBase parameter; kind 0 takes the value, 1 means NIL.</summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class DefaultParameterValueAttribute : Attribute
    {
        public DefaultParameterValueAttribute(object value, int kind) { Value = value; Kind = kind; }
        public object Value { get; }
        public int Kind { get; }
    }
}

namespace Sytarix.Runtime
{
    /// <summary>A runtime FLOAT as the drivers see it.</summary>
    public interface IFloat
    {
        double Value { get; }
        int Digits { get; }
        int Decimals { get; }
    }

    /// <summary>A runtime DATE as the drivers see it.</summary>
    public interface IDate
    {
        bool IsEmpty { get; }
        DateTime Value { get; }
    }
}
