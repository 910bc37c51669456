// Stand-in for ManagedEsent's EsentErrorException: an engine error with its JET_err code.
using System;

namespace Microsoft.Isam.Esent.Interop
{
    [Serializable]
    public class EsentErrorException : Exception
    {
        public EsentErrorException(string message, JET_err error)
            : base(message + " (" + error + ")")
        {
            Error = error;
        }

        public JET_err Error { get; }
    }
}
