using System;

namespace Calretec.ExpertEstimation.Exceptions
{
    /// <summary>
    /// Thrown when the Expert Estimation server cannot be reached; the communication failure is the
    /// inner exception.
    /// </summary>
    [Serializable]
    public class ServerUnavailableException : ExpertEstimationException
    {
        public ServerUnavailableException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
