namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;

    /// <summary>
    /// Quotation comparison quoters list interface.
    /// </summary>
    public interface IQuotationComparisonQuoterList : IGetPersisted
    {
        /// <summary>
        /// Gets the list of quoters.
        /// </summary>
        IEnumerable<IQuoter> Quoters { get; }
    }
}
