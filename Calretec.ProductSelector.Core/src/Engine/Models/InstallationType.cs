namespace Calretec.ProductSelector.Core.Engine.Models;

/// <summary>
/// The enum is InstallationType but the file is InstallationMode.cs.
/// </summary>
public enum InstallationType
{
    Online = 0,
    Offline
}
