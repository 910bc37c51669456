namespace Calretec.ExpertEstimation.Interfaces
{
    using System;
    /// <summary>
    /// Quotation resource interface.
    /// </summary>
    public interface IQuotationResource : IEntity, IIdentifiable, IGetPersisted
    {
        /// <summary>
        /// Gets the id of the <see cref="IBaseResource"/>.
        /// </summary>
        Guid ResourceId { get; }

        /// <summary>
        /// Gets the optional quantity provided by a set of quoters for a resource.
        /// </summary>
        decimal? QuotedQuantity { get; }

        /// <summary>
        /// Gets the line number of the resource within the quotation.
        /// </summary>
        int LineNumber { get; }
    }
}
