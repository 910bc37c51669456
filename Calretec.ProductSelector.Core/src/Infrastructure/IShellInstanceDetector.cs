namespace Calretec.ProductSelector.Core.Infrastructure;

/// <summary>
/// Defines methods for detecting running instances of the shell application.
/// </summary>
public interface IShellInstanceDetector
{
    /// <summary>
    /// Detects if any instances of the shell application are running.
    /// </summary>
    /// <returns>
    /// A tuple containing a boolean indicating whether the shell might be installing or updating products,
    /// and a string describing the type of running instance detected.
    /// </returns>
    (bool Detect, string Message) DetectShellInstances();
}
