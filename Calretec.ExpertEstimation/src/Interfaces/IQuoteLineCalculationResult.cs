namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Quote line calculation result interface.
    /// </summary>
    public interface IQuoteLineCalculationResult : IEntity, IIdentifiable, IGetPersisted
    {
        /// <summary>
        /// Gets the adjusted rate with potential cost estimate rate adjustment factor.
        /// </summary>
        decimal CalculatedAdjustmentRate { get; }

        /// <summary>
        /// Gets the nullable calculated percentage allocated.
        /// </summary>
        decimal? CalculatedPercentageAllocated { get; }

        /// <summary>
        /// Gets the total of the quote line.
        /// </summary>
        decimal Total { get; }

        /// <summary>
        /// Gets the rounded cost estimate value of the quote line.
        /// </summary>
        decimal IndependentCostEstimateValue { get; }

        /// <summary>
        /// Gets the calculated rate in resource currency.
        /// </summary>
        decimal CalculatedRateInResourceCurrency { get; }

        /// <summary>
        /// Gets the calculated rate in base currency.
        /// </summary>
        decimal CalculatedRateInBaseCurrency { get; }

        /// <summary>
        /// Gets the factored quantity for the quote line.
        /// </summary>
        decimal? FactoredQuantity { get; }

        /// <summary>
        /// Gets the effective factor that will be applied to the rate.
        /// </summary>
        decimal EffectiveFactor { get; }

        /// <summary>
        /// Gets the rolled up rate.
        /// </summary>
        decimal RolledUpRate { get; }

        /// <summary>
        /// Gets the total of the rolled up quote line.
        /// </summary>
        decimal RolledUpTotal { get; }
    }
}
