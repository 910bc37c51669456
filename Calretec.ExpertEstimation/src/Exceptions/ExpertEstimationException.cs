using System;

namespace Calretec.ExpertEstimation.Exceptions
{
    /// <summary>
    /// The general exception raised by Expert Estimation; its message is meant for the user.
    /// </summary>
    [Serializable]
    public class ExpertEstimationException : Exception, IAmAnExpertEstimationException
    {
        public ExpertEstimationException()
        {
        }

        public ExpertEstimationException(string message)
            : base(message)
        {
        }

        public ExpertEstimationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
