namespace Calretec.ExpertEstimation.Interfaces
{
    using System;
    using Calretec.ExpertEstimation.Enums;

    /// <summary>
    /// Quote line interface.
    /// </summary>
    public interface IQuoteLine : IEntity, IIdentifiable, IGetPersisted
    {
        /// <summary>
        /// Gets the quotation resource id.
        /// </summary>
        Guid QuotationResourceId { get; }

        /// <summary>
        /// Gets the rate provided by the quoter.
        /// </summary>
        decimal QuotersRate { get; }

        /// <summary>
        /// Gets the currency code of the rate in the quoter currency.
        /// </summary>
        string CurrencyCode { get; }

        /// <summary>
        /// Gets the factor to be applied when rolling up the quote line rate into the cost estimate.
        /// </summary>
        decimal Factor { get; }

        /// <summary>
        /// Gets the tax impost of the quote line.
        /// </summary>
        decimal TaxImpost { get; }

        /// <summary>
        /// Gets the comments of the quote line.
        /// </summary>
        string Comments { get; }

        /// <summary>
        /// Gets the percentage of the quote line that is allocated to a cost estimate.
        /// </summary>
        decimal PercentageAllocated { get; }

        /// <summary>
        /// Gets the quoter id.
        /// </summary>
        Guid QuoterId { get; }

        /// <summary>
        /// Gets the quantity factor that can be applied to the quote line quantity.
        /// </summary>
        decimal QuantityFactor { get; }

        /// <summary>
        /// Gets an optional adjustment to the quoter rate that allows a securely adjusted rate to be rolled up for a resource.
        /// This adjusted rate is converted to base currency retaining the value entered into this property.
        /// </summary>
        decimal? OriginalRateAdjustment { get; }

        /// <summary>
        /// Gets the original supplier name associated with the quote line.
        /// </summary>
        string OriginalSupplier { get; }

        /// <summary>
        /// Gets the optional original resource state of the cost estimate which is used when converting a quote line previously converted to a resource.
        /// </summary>
        ResourceState? OriginalResourceState { get; }
    }
}
