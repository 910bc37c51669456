// Stand-in for SmartAssembly.Attributes.DoNotObfuscateAttribute (SmartAssembly obfuscator).
// No obfuscator runs on this build, so the attribute is only a marker kept in the metadata.
using System;

namespace SmartAssembly.Attributes
{
    /// <summary>
    /// Marks a member or type that an obfuscator must leave with its own name.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public sealed class DoNotObfuscateAttribute : Attribute
    {
    }
}
