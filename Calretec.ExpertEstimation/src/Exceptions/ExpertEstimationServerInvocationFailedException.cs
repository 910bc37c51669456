using System;

namespace Calretec.ExpertEstimation.Exceptions
{
    /// <summary>
    /// This exception is thrown when an error is received from a call to an Expert Estimation server.
    /// </summary>
    public sealed class ExpertEstimationServerInvocationFailedException : Exception
    {
        /// <summary>
        /// Fixed message. The actual failure is carried in InnerException, which the constructor
        /// requires.
        /// </summary>
        private const string ExceptionMessage = "Error received during communication with Expert Estimation Server. See Inner Exception for more information.";

        /// <summary>
        /// Gets the service contract name.
        /// </summary>
        public string ServiceContractName { get; }

        /// <summary>
        /// Gets the operation contract name.
        /// </summary>
        public string OperationContractName { get; }

        /// <summary>
        /// Constructs a new exception.
        /// </summary>
        /// <param name="serviceContractName">Name of the contract used for communication to the server.</param>
        /// <param name="operationContractName">The operation/method called on the Expert Estimation server.</param>
        /// <param name="exception">The inner exception that was received.</param>
        public ExpertEstimationServerInvocationFailedException(string serviceContractName, string operationContractName, Exception exception)
            : base(ExceptionMessage, exception)
        {
            // The contract and operation names identify which server call failed. They are kept
            // separate from the message so they can be read programmatically.
            ServiceContractName = serviceContractName;
            OperationContractName = operationContractName;
        }
    }
}
