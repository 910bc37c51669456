using System;

namespace Yaclp
{
    /// <summary>
    /// Defines a contract for string to type conversions.  Register any additional converters before calling Parse().
    /// </summary>
    public interface ITypeConverter
    {
        /// <summary>
        /// Turns a command-line string into the requested type.
        /// </summary>
        object Convert(string value, Type toType);
    }
}
