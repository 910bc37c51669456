/*
 * Marks a class with the installation type it handles, exposing that type through the
 * install-metadata interface.
 */
using System;
using Calretec.ProductSelector.UI.Engine.Models;

namespace Calretec.ProductSelector.UI.Engine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class InstallTypeAttribute : Attribute, IInstallMetadata
    {
        public InstallTypeAttribute(InstallationType installationType)
        {
            InstallationType = installationType;
        }

        public InstallationType InstallationType { get; set; }
    }
}
