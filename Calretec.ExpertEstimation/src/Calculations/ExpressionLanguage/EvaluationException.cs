using System;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage
{
    /// <summary>
    /// Raised when a parsed formula cannot be evaluated, e.g. an unknown or invalid variable.
    /// </summary>
    [Serializable]
    public class EvaluationException : Exception, IAmAnExpertEstimationException
    {
        public EvaluationException(string message)
            : base(message)
        {
        }

        public EvaluationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
