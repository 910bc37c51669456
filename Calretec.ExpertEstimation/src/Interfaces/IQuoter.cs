namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;

    /// <summary>
    /// Quoter interface.
    /// </summary>
    public interface IQuoter : IEntity, IIdentifiable, IGetPersisted
    {
        /// <summary>
        /// Gets quoter name.
        /// </summary>
        string Name { get;  }

        /// <summary>
        /// Gets the notes of the quoter.
        /// </summary>
        string Notes { get; }

        /// <summary>
        /// Gets the quoter factor of the quote.
        /// </summary>
        decimal QuoterFactor { get; }

        /// <summary>
        /// Gets the list of <see cref="IQuoteLine"/> associated with this quoter.
        /// </summary>
        IEnumerable<IQuoteLine> QuoteLines { get; }

        /// <summary>
        /// Gets a boolean indicating if this quoter is selected.
        /// </summary>
        bool SelectedQuote { get; }

        /// <summary>
        /// Gets a boolean confirming the selection of this quote.
        /// </summary>
        bool SelectedQuoteConfirmed { get; }

        /// <summary>
        /// Gets the cost estimate for the quote.
        /// </summary>
        ICostEstimate IndependentCostEstimate { get; }

        /// <summary>
        /// Gets a boolean indicating if the quote line should be automatically proportioned, otherwise manually proportion the quotes lines on the track item.
        /// </summary>
        bool AutomaticProportioning { get; }
    }
}
