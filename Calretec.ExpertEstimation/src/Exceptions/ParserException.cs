using System;

namespace Calretec.ExpertEstimation.Exceptions
{
    /// <summary>
    /// Raised when a formula cannot be parsed or compiled; a Sprache parse failure is kept as the
    /// inner exception.
    /// </summary>
    [Serializable]
    public class ParserException : Exception, IAmAnExpertEstimationException
    {
        public ParserException(string message)
            : base(message)
        {
        }

        public ParserException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
