/*
 * Validation outcomes; None is the first member, value 0, and so it is the default.
 */
namespace Calretec.InterApp.Licensing
{
    public enum LicenceValidationResult
    {
        None,
        InvalidLicenceKey,
        InvalidProduct,
        NoLicencesAvailable,
        Failure,        
        ServerUnavailable,
        Valid
    }
}
