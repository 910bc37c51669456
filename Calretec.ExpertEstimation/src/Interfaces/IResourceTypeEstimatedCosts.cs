namespace Calretec.ExpertEstimation.Interfaces
{
    using System;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Enums;

    /// <summary>
    /// Resource type estimated costs interface.
    /// </summary>
    public interface IResourceTypeEstimatedCosts : IGetPersisted
    {
        /// <summary>
        /// Gets or sets the resource type of the costs.
        /// </summary>
        ResourceType ResourceType { get; set; }

        /// <summary>
        /// Gets or sets the resource folder direct totals without sell rates.
        /// </summary>
        IDictionary<Guid, decimal?> ResourceFolderDirectTotalsWithoutSellRates { get; set; }

        /// <summary>
        /// Gets or sets the resource folder direct totals with sell rates.
        /// </summary>
        IDictionary<Guid, decimal?> ResourceFolderDirectTotalsWithSellRates { get; set; }

        /// <summary>
        /// Gets or sets the resource folder overhead totals without sell rates.
        /// </summary>
        IDictionary<Guid, decimal?> ResourceFolderOverheadTotalsWithoutSellRates { get; set; }

        /// <summary>
        /// Gets or sets the resource folder overhead totals with sell rates.
        /// </summary>
        IDictionary<Guid, decimal?> ResourceFolderOverheadTotalsWithSellRates { get; set; }

        /// <summary>
        /// Gets the direct total with sell rates.
        /// </summary>
        decimal? DirectTotalWithSellRates { get; }

        /// <summary>
        /// Gets the direct total without sell rates.
        /// </summary>
        decimal? DirectTotalWithoutSellRates { get; }

        /// <summary>
        /// Gets the overhead total without sell rates.
        /// </summary>
        decimal? OverheadTotalWithoutSellRates { get; }

        /// <summary>
        /// Gets the overhead total with sell rates.
        /// </summary>
        decimal? OverheadTotalWithSellRates { get; }

        /// <summary>
        /// Gets the direct total.
        /// </summary>
        decimal? DirectTotal { get; }

        /// <summary>
        /// Gets the overhead total.
        /// </summary>
        decimal? OverheadTotal { get; }

        /// <summary>
        /// Gets or sets the direct escalation total.
        /// </summary>
        decimal? DirectEscalationTotal { get; set; }

        /// <summary>
        /// Gets or sets the overhead escalation total.
        /// </summary>
        decimal? OverheadEscalationTotal { get; set; }

        /// <summary>
        /// Gets or sets the risk and opportunities total.
        /// </summary>
        decimal? RiskAndOpportunitiesTotal { get; set; }

        /// <summary>
        /// Gets or sets the pre-margin adjustments total.
        /// </summary>
        decimal? PremarginAdjustmentsTotal { get; set; }

        /// <summary>
        /// Gets the total with sell rates.
        /// </summary>
        decimal? TotalWithSellRates { get; }

        /// <summary>
        /// Gets the total without sell rates.
        /// </summary>
        decimal? TotalWithoutSellRates { get; }

        /// <summary>
        /// Gets the subtotal.
        /// </summary>
        decimal? Subtotal { get; }

        /// <summary>
        /// Gets the total.
        /// </summary>
        decimal? Total { get; }
    }
}
