/*
 * Which install phase a context is for, one value for each IInstallAction hook.
 */
using System;

namespace Calretec.ProductSelector.InstallerContracts
{
    [Serializable]
    public enum InstallActionStep
    {
        PreInstall,
        PostInstall,
        Uninstall
    }
}
