/*
 * Process exit codes for the server: zero for success and a distinct small nonzero value for each
 * kind of failure.
 */
namespace Calretec.ExpertEstimation.Server.WindowsService
{
    /// <summary>
    /// Server error/success codes
    /// </summary>
    internal static class ExitCodes
    { 
        internal const int Success = 0;

        internal const int DefaultFailure = 1;

        internal const int InteractiveModelWithRedirectedInputFailure = 2; 

        internal const int NonFatalError = 3;

        internal const int PreImportFailed = 4;
    }
}
