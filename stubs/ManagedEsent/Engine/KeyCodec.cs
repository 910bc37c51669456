// Part of the ManagedEsent stand-in: builds index keys. Each segment is normalised so that byte
// order is key order: text ignores case (as ESENT's default normalisation does), numbers and dates
// sort by value, binary columns sort by their bytes.
using System;
using System.Collections.Generic;
using System.Text;

namespace Microsoft.Isam.Esent.Interop.Engine
{
    internal static class KeyCodec
    {
        private static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

        public static byte[] NormaliseSegment(ColumnDef column, byte[] raw)
        {
            if (raw == null)
            {
                return null;
            }

            switch (column.Type)
            {
                case JET_coltyp.Text:
                case JET_coltyp.LongText:
                    var text = column.Cp == JET_CP.Unicode ? Encoding.Unicode.GetString(raw) : Latin1.GetString(raw);
                    // Text in both code pages is upper-cased and written as UTF-8 here, whereas
                    // ESENT builds Unicode text keys from locale sort keys, so text outside ASCII
                    // may not sort or compare as it would in ESENT.
                    return Encoding.UTF8.GetBytes(text.ToUpperInvariant());

                case JET_coltyp.Long:
                    if (raw.Length != 4)
                    {
                        return raw;
                    }
                    // Little-endian two's complement to big-endian with the sign bit flipped.
                    return new[] { (byte)(raw[3] ^ 0x80), raw[2], raw[1], raw[0] };

                case JET_coltyp.DateTime:
                    if (raw.Length != 8)
                    {
                        return raw;
                    }
                    var bits = BitConverter.ToInt64(raw, 0);
                    // Negative doubles sort reversed: invert all bits; positive: flip the sign bit.
                    var ordered = bits < 0 ? ~bits : bits ^ long.MinValue;
                    var result = new byte[8];
                    for (var i = 0; i < 8; i++)
                    {
                        result[i] = (byte)(ordered >> (56 - 8 * i));
                    }
                    return result;

                default:
                    return raw;
            }
        }

        public static byte[][] KeyOf(IndexDef index, Func<ColumnDef, byte[]> valueOf)
        {
            // Segments are kept whole and a key has no length limit here, unlike ESENT, which
            // truncates a normalised key past its key-size limit.
            var key = new byte[index.Segments.Length][];
            for (var i = 0; i < key.Length; i++)
            {
                var column = index.Segments[i].Column;
                key[i] = NormaliseSegment(column, valueOf(column));
            }
            return key;
        }

        public static bool HasNull(byte[][] key)
        {
            foreach (var segment in key)
            {
                if (segment == null)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool AllNull(byte[][] key)
        {
            foreach (var segment in key)
            {
                if (segment != null)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The text form of a key, used to look it up in a unique index's map.
        /// </summary>
        public static string HashOf(byte[][] key)
        {
            var builder = new StringBuilder();
            foreach (var segment in key)
            {
                if (segment == null)
                {
                    builder.Append('~');
                }
                else
                {
                    builder.Append(Convert.ToBase64String(segment));
                }
                builder.Append('|');
            }
            return builder.ToString();
        }

        /// <summary>
        /// Compares the first segmentCount segments of two keys in index order (nulls first).
        /// </summary>
        public static int Compare(IndexDef index, byte[][] left, byte[][] right, int segmentCount)
        {
            for (var i = 0; i < segmentCount; i++)
            {
                var result = CompareBytes(left[i], right[i]);
                if (result != 0)
                {
                    return index.Segments[i].Descending ? -result : result;
                }
            }
            return 0;
        }

        private static int CompareBytes(byte[] left, byte[] right)
        {
            if (left == null)
            {
                return right == null ? 0 : -1;
            }
            if (right == null)
            {
                return 1;
            }

            var length = Math.Min(left.Length, right.Length);
            for (var i = 0; i < length; i++)
            {
                if (left[i] != right[i])
                {
                    return left[i].CompareTo(right[i]);
                }
            }
            return left.Length.CompareTo(right.Length);
        }

        /// <summary>
        /// Parses an ESENT key description such as "+Key\0\0" or "+A\0-B\0\0".
        /// </summary>
        public static IndexSegment[] ParseKeyDescription(TableData table, string description, int length)
        {
            if (description == null)
            {
                throw new EsentErrorException("The index has no key description", JET_err.InvalidParameter);
            }

            var text = description.Substring(0, Math.Min(Math.Max(length, 0), description.Length));
            var segments = new List<IndexSegment>();
            foreach (var part in text.Split('\0'))
            {
                if (part.Length == 0)
                {
                    continue;
                }

                var descending = part[0] == '-';
                var name = part[0] == '+' || part[0] == '-' ? part.Substring(1) : part;
                var column = table.FindColumn(name);
                if (column == null)
                {
                    throw new EsentErrorException($"Table '{table.Name}' has no column '{name}' for the index", JET_err.ColumnNotFound);
                }
                segments.Add(new IndexSegment { Column = column, Descending = descending });
            }

            if (segments.Count == 0)
            {
                throw new EsentErrorException("The key description names no column", JET_err.InvalidParameter);
            }
            return segments.ToArray();
        }
    }
}
