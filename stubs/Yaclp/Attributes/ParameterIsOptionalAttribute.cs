// Stands in for Yaclp's [ParameterIsOptional]: a property so marked may be left off the command line.
using System;

namespace Yaclp.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ParameterIsOptionalAttribute : Attribute
    {
    }
}
