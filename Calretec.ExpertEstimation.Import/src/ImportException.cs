using System;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Import
{
    /// <summary>
    /// A legacy project that cannot be converted. Its message is meant for the user, so the
    /// importer reports it as an ExpertEstimationException (FriendlyError).
    /// </summary>
    [Serializable]
    public class ImportException : ExpertEstimationException
    {
        public ImportException(string message) : base(message)
        {
        }

        public ImportException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
