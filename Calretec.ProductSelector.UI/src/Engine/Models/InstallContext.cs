/*
 * Mutable data for one component install: how it is sourced, its bitness, its source location, and
 * its previous and target paths; ComponentInstaller reads TargetPath.
 */
using Calretec.ProductSelector.Contracts;

namespace Calretec.ProductSelector.UI.Engine.Models
{
    public class InstallContext
    {
        public InstallationType InstallationType { get; set; }
        public Bitness Bitness { get; set; }
        public string SourceLocation { get; set; }
        public string PreviousInstallationPath { get; set; }
        public string TargetPath { get; set; }
    }
}
