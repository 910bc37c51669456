/*
 * Read-only outcome of a licence allocation: a result code, the decoded licence when one was
 * obtained, and an error message when the request failed.
 */
namespace Calretec.InterApp.Licensing
{
    public class LicenceAllocation
    {
        public LicenceAllocationResult Result { get; private set; }

        public Licence Licence { get; private set; }

        private readonly string _exceptionMessage;
        public string ExceptionMessage => _exceptionMessage;

        /// <summary>
        /// LicenceAllocator passes a licence on success and only a message on failure; both
        /// otherwise default to null.
        /// </summary>
        public LicenceAllocation(LicenceAllocationResult result, Licence licence = null, string exceptionMessage = null)
        {
            Result = result;
            Licence = licence;
            _exceptionMessage = exceptionMessage;
        }
    }
}
