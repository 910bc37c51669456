namespace Calretec.ExpertEstimation.Exceptions.CostEstimates.ManagedDefines
{
    /// <summary>
    /// Exception to be thrown when a list of Managed Defines for a Cost Estimate
    /// doesn't have sequential numbers.
    /// </summary>
    /// <seealso cref="System.Exception" />
    public class ManagedDefinesNonSequentialOrderNumbersException :
        System.Exception
    {
        /// <summary>
        /// The message is fixed and carries no detail about which Order Numbers break the sequence.
        /// </summary>
        private const string MessageFormat =
            "Managed Defines list must have sequential Order Numbers.";


        /// <summary>
        /// Initialises a new instance of the <see cref="ManagedDefinesNonSequentialOrderNumbersException"/> class.
        /// </summary>
        public ManagedDefinesNonSequentialOrderNumbersException() : base(
            MessageFormat
        )
        { }
    }
}
