/*
 * Assembly-level attribute holding one entry-point string. AllowMultiple is false, so an assembly
 * can carry it at most once.
 */
using System;

namespace Calretec.ProductSelector.InstallerContracts
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
    public sealed class EntryPointAttribute : Attribute
    {
        public EntryPointAttribute(string entryPoint)
        {
            EntryPoint = entryPoint;
        }

        public string EntryPoint { get; set; }
    }
}
