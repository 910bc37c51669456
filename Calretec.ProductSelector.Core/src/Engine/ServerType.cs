namespace Calretec.ProductSelector.Core.Engine;

public enum ServerType : byte
{
    /// <summary>
    /// Stored as a byte; Legacy is the default value.
    /// </summary>
    Legacy,
    IPC
}
