/*
 * Describes one item to be spread: identity, mode, type, nomination, quantity and estimated
 * figures, six flags for which spreads it receives, and its base totals per resource type. Every
 * member declared here is get-only, so spread code reads an item without changing it through this
 * interface.
 */
namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    using System;
    using System.Collections.Generic;

    using Calretec.ExpertEstimation.Enums;
    using Calretec.ExpertEstimation.Interfaces;

    public interface ISpreadItem : IAccumulateResourceUsage
    {
        Guid Id { get; }

        string Name { get; }

        CostScheduleItemMode Mode { get; }

        CostScheduleItemType ItemType { get; }

        NominationType NominationType { get; }

        decimal? LockedSellRate { get; }

        decimal? ProvisionalSum { get; }

        decimal NominationValue { get; }

        decimal Quantity { get; }

        decimal EstimatedTotal { get; }

        decimal EstimatedRate { get; }

        bool ReceivesOverhead { get; }

        bool ReceivesMargin { get; }

        bool ReceivesPreAdjustment { get; }

        bool ReceivesPostAdjustment { get; }

        bool ReceivesRiskAndOpportunities { get; }

        bool ReceivesHiddenItem { get; }

        /// <summary>
        /// Values are nullable per resource type, which matches the map that
        /// ISpreadPool.AddResourceTypeValueToPool accepts.
        /// </summary>
        IDictionary<ResourceType, decimal?> BaseResourceTypeTotals { get; }
    }
}
