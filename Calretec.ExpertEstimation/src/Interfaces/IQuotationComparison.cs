namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;
    using System;

    /// <summary>
    /// Quotation comparison interface.
    /// </summary>
    public interface IQuotationComparison : IEntity, IIdentifiable, IGetPersisted
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the list of quoters.
        /// </summary>
        IQuotationComparisonQuoterList QuotationComparisonQuoterList { get; }

        /// <summary>
        /// Gets the list of <see cref="IQuotationResource"/> for the quotation.
        /// </summary>
        IReadOnlyCollection<IQuotationResource> Resources { get; }

        /// <summary>
        /// Gets the resource lock id.
        /// </summary>
        Guid ResourceLockId { get; }
    }
}
