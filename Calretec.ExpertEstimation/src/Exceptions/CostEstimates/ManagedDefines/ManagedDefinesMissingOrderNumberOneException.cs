namespace Calretec.ExpertEstimation.Exceptions.CostEstimates.ManagedDefines
{
    /// <summary>
    /// Exception to be thrown when a list of Managed Defines for a Cost Estimate
    /// doesn't have any Defines with an Order Number of 1.
    /// </summary>
    /// <seealso cref="System.Exception" />
    public class ManagedDefinesMissingOrderNumberOneException :
        System.Exception
    {
        /// <summary>
        /// The message is fixed because the constructor takes no arguments. It is raised when no
        /// define in the list has Order Number 1.
        /// </summary>
        private const string MessageFormat =
            "Managed Defines list missing Order Number One.";


        /// <summary>
        /// Initialises a new instance of the <see cref="ManagedDefinesMissingOrderNumberOneException"/> class.
        /// </summary>
        public ManagedDefinesMissingOrderNumberOneException() : base(
            MessageFormat
        )
        { }
    }
}
