// Stands in for the Sytarix VO class library's FileSpec, FieldSpec and DataField (Sytarix.VO):
// a file's path, a field's type description with its display transform, and a named field.
using System;
using System.Globalization;
using System.IO;
using Sytarix;

namespace Sytarix.VO
{
    public class FileSpec
    {
        public FileSpec(params __Usual[] args)
        {
            FullPath = args != null && args.Length > 0 && !args[0].IsNil ? Path.GetFullPath((string)args[0]) : "";
        }

        public string FullPath { get; }
        public string FileName => Path.GetFileNameWithoutExtension(FullPath);
        public string Extension => Path.GetExtension(FullPath);
        public override string ToString() => FullPath;
    }

    /// <summary>A field's description: name, type letter (C, N, D, L, M), length and decimals.</summary>
    public class FieldSpec
    {
        public FieldSpec(params __Usual[] args)
        {
            __Usual Arg(int i) => args != null && i < args.Length ? args[i] : __Usual._NIL;
            Name = (string)Arg(0);
            ValType = ((string)Arg(1) ?? "C").Trim().ToUpperInvariant();
            Length = (uint)Arg(2);
            Decimals = (uint)Arg(3);
        }

        public string Name { get; }
        public string ValType { get; }
        public uint Length { get; }
        public uint Decimals { get; }

        /// <summary>The value as display text of the field's width.</summary>
        public __Usual Transform(__Usual value)
        {
            string s;
            if (value.IsNil) s = "";
            else if (value.IsNumeric) s = ((double)value).ToString("F" + Decimals, CultureInfo.InvariantCulture);
            else if (value.IsDate) s = ((__VODate)value).ToString();
            else if (value.IsLogic) s = (bool)value ? "T" : "F";
            else s = (string)value;
            if (ValType == "M" || Length == 0) return s;
            return ValType == "N" ? s.PadLeft((int)Length) : s.PadRight((int)Length);
        }
    }

    public class DataField
    {
        public DataField(params __Usual[] args)
        {
            Name = args != null && args.Length > 0 ? (string)args[0] : "";
            FieldSpec = args != null && args.Length > 1 ? __Usual.ToObject(args[1]) as FieldSpec : null;
        }

        public string Name { get; }
        public FieldSpec FieldSpec { get; }
    }
}
