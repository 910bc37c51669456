/*
 * Exception with a fixed message; it takes no arguments.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Exceptions
{
    public class NoRecordIdsToLockException : Exception
    {
        private const string MessageFormat = "No Record Ids were provided.";

        public NoRecordIdsToLockException() : base(MessageFormat)
        {
        }
    }
}
