namespace Calretec.ProductSelector.Core.Engine.Models;

/// <summary>
/// The types of installation supported.
/// </summary>
public enum InstallationType
{
    Online = 0,
    Offline
}
