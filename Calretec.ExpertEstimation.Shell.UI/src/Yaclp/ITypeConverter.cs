/*
 * Contract for turning a string into an object of a requested Type.
 */
using System;

namespace Yaclp
{
    public interface ITypeConverter
    {
        object Convert(string value, Type toType);
    }
}
