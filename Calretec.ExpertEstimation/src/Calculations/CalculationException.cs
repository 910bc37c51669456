using System;
using Calretec.ExpertEstimation.Exceptions;

namespace Calretec.ExpertEstimation.Calculations
{
    /// <summary>
    /// Raised when a calculation cannot be carried out, e.g. a function refers to an invalid line.
    /// </summary>
    [Serializable]
    public class CalculationException : Exception, IAmAnExpertEstimationException
    {
        public CalculationException(string message)
            : base(message)
        {
        }

        public CalculationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
