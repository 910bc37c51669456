namespace Calretec.ProductSelector.Core.Models;

/// <summary>
/// Specifies a result from a licence validation request.
/// </summary>
public enum LicenceValidationResult
{
    /// <summary>
    /// The licence key is invalid.
    /// </summary>
    Invalid,

    /// <summary>
    /// The licence key is valid.
    /// </summary>
    Valid,

    /// <summary>
    /// An error has occured preventing the validity of the licence key from being confirmed.
    /// </summary>
    Error
}
