namespace Calretec.ExpertEstimation.Interfaces
{
    using System;
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Enums;

    /// <summary>
    /// Resource type margin calculation result interface.
    /// </summary>
    public interface IResourceTypeMarginCalculationResult : IGetPersisted
    {
        /// <summary>
        /// Gets the resource type.
        /// </summary>
        ResourceType Type { get; }

        /// <summary>
        /// Gets the total margin.
        /// </summary>
        decimal TotalMargin { get; }

        /// <summary>
        /// Gets or sets the fixed margin.
        /// </summary>
        decimal FixedMargin { get; set; }

        /// <summary>
        /// Gets or sets the provisional sums margin.
        /// </summary>
        decimal ProvisionalSumsMargin { get; set; }

        /// <summary>
        /// Gets or sets the risk and opportunities margin.
        /// </summary>
        decimal RiskAndOpportunitiesMargin { get; set; }

        /// <summary>
        /// Gets or sets the pre-margin adjustments margin.
        /// </summary>
        decimal PremarginAdjustmentsMargin { get; set; }

        /// <summary>
        /// Gets or sets the post margin adjustments margin.
        /// </summary>
        decimal PostmarginAdjustment { get; set; }
        
        /// <summary>
        /// Gets or sets the margin results of each <see cref="IProjectMarginBase"/>.
        /// </summary>
        IDictionary<Guid, IProjectMarginCalculationResult> MarginCalculationResults { get; set; }

        /// <summary>
        /// Gets or sets the collection of resource folders and their total margin without sell rates.
        /// </summary>
        IDictionary<Guid, decimal?> ResourceFolderDirectMarginTotalsWithoutSellRates { get; set; }

        /// <summary>
        /// Gets or sets the collection of resource folders and their total margin escalation without sell rates.
        /// </summary>
        IDictionary<Guid, decimal?> ResourceFolderDirectEscalationMarginTotalsWithoutSellRates { get; set; }

        /// <summary>
        /// Gets or sets the direct margin total of scheduled items that have sell rates.
        /// </summary>
        decimal? DirectMarginTotalWithSellRates { get; set; }

        /// <summary>
        /// Gets the direct margin total of scheduled items that do not have sell rates.
        /// </summary>
        decimal DirectMarginTotalWithoutSellRates { get; }

        /// <summary>
        /// Gets the direct escalation margin total of scheduled items that do not have sell rates.
        /// </summary>
        decimal DirectMarginEscalationTotalWithoutSellRates { get; }

        /// <summary>
        /// Gets or sets the direct specific margin results of items with a specific margin for their own item direct margin total.
        /// </summary>
        IDictionary<Guid, ISpecificMarginCalculationResult> DirectItemsOverrideMargin { get; set; }

        /// <summary>
        /// Gets or sets the direct specific margin results of items with specific margin for themselves specific margin value will be added to the item total.
        /// </summary>
        IDictionary<Guid, ISpecificMarginCalculationResult> DirectItemsExtraMargin { get; set; }

        /// <summary>
        /// Gets the direct specific margin total of items with a specific margin for their own item direct margin total.
        /// </summary>
        decimal DirectItemsOverrideMarginTotal { get; }

        /// <summary>
        /// Gets the direct specific margin total of items with specific margin for themselves specific margin value will be added to the item total.
        /// </summary>
        decimal DirectItemsExtraMarginTotal { get; }

        /// <summary>
        /// Gets the direct specific margin total of direct margins how have specific margins.
        /// </summary>
        decimal DirectSpecificMarginTotal { get; }

        /// <summary>
        /// Gets or sets the collection of resource folders and their total overhead margin without sell rates.
        /// </summary>
        IDictionary<Guid, decimal?> ResourceFolderOverheadMarginTotalsWithoutSellRates { get; set; }

        /// <summary>
        /// Gets or sets the collection of resource folders and their total overhead escalation margin without sell rates.
        /// </summary>
        IDictionary<Guid, decimal?> ResourceFolderOverheadEscalationMarginTotalsWithoutSellRates { get; set; }

        /// <summary>
        /// Gets or sets the overhead margin total of scheduled items that have sell rates.
        /// </summary>
        decimal? OverheadMarginTotalWithSellRates { get; set; }

        /// <summary>
        /// Gets the overhead margin total of scheduled items that do not have sell rates.
        /// </summary>
        decimal OverheadMarginTotalWithoutSellRates { get; }

        /// <summary>
        /// Gets the overhead escalation margin total of scheduled items that do not have sell rates.
        /// </summary>
        decimal OverheadMarginEscalationTotalWithoutSellRates { get; }

        /// <summary>
        /// Gets or sets the overhead specific margin results of items with a specific margin for their own item overhead margin total.
        /// </summary>
        IDictionary<Guid, ISpecificMarginCalculationResult> OverheadItemsOverrideMargin { get; set; }

        /// <summary>
        /// Gets or sets the overhead specific margin results of items with specific margin for themselves specific margin value will be added to the item total.
        /// </summary>
        IDictionary<Guid, ISpecificMarginCalculationResult> OverheadItemsExtraMargin { get; set; }

        /// <summary>
        /// Gets the overhead specific margin total of items with a specific margin for their own item overhead margin total.
        /// </summary>
        decimal OverheadItemsOverrideMarginTotal { get; }

        /// <summary>
        /// Gets the overhead specific margin total of items with specific margin for themselves specific margin value will be added to the item total.
        /// </summary>
        decimal OverheadItemsExtraMarginTotal { get; }

        /// <summary>
        /// Gets the overhead specific margin total of overhead margins how have specific margins.
        /// </summary>
        decimal OverheadSpecificMarginTotal { get; }
    }
}
