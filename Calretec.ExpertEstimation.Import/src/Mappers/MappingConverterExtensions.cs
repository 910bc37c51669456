/*
 * Converts loosely typed values read during import into int, decimal, bool and nullable decimal,
 * and maps numeric item states to ResourceState. AsDecimal is the base of the numeric helpers:
 * boxed decimals and ints pass straight through, and anything else is parsed from its string text.
 * AsInt, AsIntOrDefault and AsDecimalOrNullIfZero all build on it, so they inherit its parsing
 * rules and its exceptions.
 */
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Import.Mappers
{
    public static class MappingConverterExtensions
    {
        /// <summary>
        /// Goes through AsDecimal, so a boxed 3.0M and a boxed 3 both give 3. When HasDecimalDigits
        /// is true it throws ImportException, so the cast below never silently truncates. A value
        /// outside the int range throws OverflowException from the cast.
        /// </summary>
        public static int AsInt(this object o)
        {
            var c = o.AsDecimal();

            if (c.HasDecimalDigits())
            {
                throw new ImportException("Expected int, but found decimal");
            }

            return (int) c;
        }

        public static int AsIntOrDefault(this object o)
        {
            // Null or blank text gives 0 here. Without this check, AsDecimal would pass "" to
            // decimal.Parse and throw FormatException.
            if (o == null || o.ToString().IsNullOrWhiteSpace())
            {
                return 0;
            }

            return o.AsInt();
        }

        public static decimal AsDecimal(this object o)
        {
            if (o is decimal)
            {
                return (decimal) o;
            }

            if (o is int)
            {
                return (int) o;
            }

            // Null becomes "" here, so decimal.Parse throws FormatException on null just as on any
            // non-numeric text. Types other than decimal and int, such as double, are parsed from
            // their ToString text, which follows the current culture.
            return decimal.Parse((o?.ToString()) ?? "");
        }

        public static bool AsBoolean(this object o)
        {
            if (o == null || string.IsNullOrWhiteSpace(o.ToString()))
            {
                return false;
            }

            // Convert.ToBoolean accepts "True" or "false" text in any case and treats non-zero
            // numbers as true. Any other text throws FormatException.
            return System.Convert.ToBoolean(o);
        }

        /// <summary>
        /// Groups and non-groups share the codes 0–2 but map them to different states: for example,
        /// 1 gives Finished for a group and Confirmed otherwise. Any other code throws
        /// ArgumentException.
        /// </summary>
        public static ResourceState AsResourceState(this int itemStat, bool isGroup)
        {
            if (isGroup)
            {
                switch (itemStat)
                {
                    case 0:
                        return ResourceState.Unfinished;
                    case 1:
                        return ResourceState.Finished;
                    case 2:
                        return ResourceState.Check;
                    default:
                        throw new System.ArgumentException(string.Format("Unknown item state '{0}'", itemStat));
                }
            }

            switch (itemStat)
            {
                case 0:
                    return ResourceState.None;
                case 1:
                    return ResourceState.Confirmed;
                case 2:
                    return ResourceState.Plugged;
                default:
                    throw new System.ArgumentException(string.Format("Unknown item state '{0}'", itemStat));
            }
        }

        public static decimal? AsDecimalOrNullIfZero(this object o)
        {
            // Zero becomes null. A null or blank input still throws through AsDecimal rather than
            // returning null.
            var rawValue = o.AsDecimal();

            if (rawValue == decimal.Zero)
            {
                return null;
            }

            return rawValue;
        }

        /// <summary>
        /// A negative index goes to Guard.AgainstNegative, and a null array throws. An index past
        /// the end gives zero rather than throwing: with a length of 3 and an index of 5, the
        /// result is 0.
        /// </summary>
        public static decimal GetValueAtIndexOrDefault(this decimal[] array, int index)
        {
            Guard.AgainstNegative(() => index);

            if (array == null)
            {
                throw new System.ArgumentNullException(nameof(array));
            }

            if (index < array.Length)
            {
                return array[index];
            }

            return decimal.Zero;
        }
    }
}
