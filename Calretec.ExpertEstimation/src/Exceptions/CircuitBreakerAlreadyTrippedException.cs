using System;

namespace Calretec.ExpertEstimation.Exceptions
{
    /// <summary>
    /// This exception is thrown when an attempt to trip an already tripped circuit breaker is made.
    /// </summary>
    public sealed class CircuitBreakerAlreadyTrippedException : Exception
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public CircuitBreakerAlreadyTrippedException()
        {
        }
    }
}
