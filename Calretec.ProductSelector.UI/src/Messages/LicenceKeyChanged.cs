/*
 * Immutable message reporting a licence key, whether it is valid, and an error message.
 */
namespace Calretec.ProductSelector.UI.Messages;

public sealed class LicenceKeyChanged
{
    public LicenceKeyChanged(string licenceKey, bool isValid, string errorMessage)
    {
        LicenceKey = licenceKey;
        IsValid = isValid;
        ErrorMessage = errorMessage;
    }

    public string LicenceKey { get; }

    public bool IsValid { get; }

    public string ErrorMessage { get; }
}
