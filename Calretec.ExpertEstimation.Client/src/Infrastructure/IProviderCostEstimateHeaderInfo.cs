/*
 * Read-only shape of one row in a provider's cost estimate header, giving its identity, position,
 * item classification, text, resource and an optional quantity with its unit.
 */
using System;

using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    public interface IProviderCostEstimateHeaderInfo
    {
        Guid Id { get; }
        int LineNumber { get; }
        string ItemNumber { get; }
        CostScheduleItemType ItemType { get; }
        string Description { get; }
        string ResourceName { get; }
        /// <summary>
        /// Nullable, so a row may carry no quantity.
        /// </summary>
        decimal? Quantity { get; }
        string Unit { get; }
    }
}
