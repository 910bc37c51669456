/*
 * Outcome codes of a licence allocation; numbering starts at 1, which leaves the default value 0
 * unnamed.
 */
namespace Calretec.InterApp.Licensing
{
    public enum LicenceAllocationResult
    {       
        Success = 1,
        Failure = 2,
        ServerUnavailable = 3,
        InvalidLicenceKey = 4,
        InvalidProduct = 5
    }
}
