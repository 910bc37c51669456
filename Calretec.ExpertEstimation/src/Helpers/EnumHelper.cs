using System;

namespace Calretec.ExpertEstimation.Helpers
{
    public class EnumHelper
    {
        /// <summary>
        /// Converts the string value to the corresponding type of <typeparamref name="TEnum"/>.
        /// </summary>
        /// <typeparam name="TEnum">The type of the enum: <see cref="TEnum"/></typeparam>
        /// <param name="value">The string value to convert</param>
        /// <param name="result">The result of the conversion,
        /// it will have a default value if it fails to convert <see cref="value"/>.</param>
        /// <param name="ignoreCase">Will ignore the casing of the <see cref="value"/></param>
        /// <param name="allowNumbers">Allow the conversion of numbers, e.g. "1"</param>
        /// <remarks>
        /// Allowing numbers will cause the conversion to ignore the case of the <see cref="value"/>
        /// </remarks>
        /// <returns>True if the conversion succeeds, false otherwise.</returns>
        public static bool TryParse<TEnum>(string value, out TEnum result, bool ignoreCase = true, bool allowNumbers = false) where TEnum : struct
        {
            // Callers get default(TEnum) on every failure path.
            result = default(TEnum);
            // Detects numeric input such as "1", which Enum.TryParse would otherwise accept even
            // when it names no member.
            var number = int.TryParse(value, out int numberValue);

            if (!allowNumbers && number)
                return false;

            // Normalises the text to the member name, e.g. "1" or "group" becomes the declared
            // name, so IsDefined, which is case-sensitive, can match it; with ignoreCase false and
            // no number the text is left calvetro.
            value = ignoreCase || (allowNumbers && number) ? (Enum.TryParse(value, ignoreCase: true, out TEnum resultValue) ? resultValue.ToString() : value) : value;

            // check if the value is defined in the enum
            if (!Enum.IsDefined(typeof(TEnum), value))
                return false;

            // Safe to parse here because IsDefined has already confirmed the name exists.
            result = (TEnum)Enum.Parse(typeof(TEnum), value);
            return true;
        }
    }
}
