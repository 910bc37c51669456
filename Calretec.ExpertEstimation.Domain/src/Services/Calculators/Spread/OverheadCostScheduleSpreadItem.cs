/*
 * Builds a fixed snapshot of one overhead cost schedule line for the spreading calculators from
 * the line and its calculation result. It derives quantity, rate and total the same way the direct
 * line snapshot does. It keeps every resource type, groups included, and sets every spread flag to
 * false, so the line is marked as receiving no spread value.
 */
using System.Linq;

using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    public class OverheadCostScheduleSpreadItem : ISpreadItem
    {
        public OverheadCostScheduleSpreadItem(ICostScheduleItem item, ICostScheduleItemCalculationResult itemResult)
        {
            Id = item.Id;
            Name = string.Format("Overhead Line Number {0}", item.LineNumber);
            Mode = item.Mode;
            ItemType = item.ItemType;
            LockedSellRate = item.LockedSellRate;

            Quantity = item.Quantity ?? 0;
            EstimatedRate = itemResult.EstimatedRate ?? 0;
            // Contributing lines keep the calculated total, or 0 when it is null. Other types use
            // quantity times rate; for example, 2 × 150 = 300.
            EstimatedTotal = ItemType == CostScheduleItemType.Contributing ? itemResult.EstimatedTotal ?? 0 : Quantity * EstimatedRate;

            ResourceUsage = itemResult.ResourceUsage;
            // Unlike the direct snapshot, no resource type is filtered out. Copying into a new
            // dictionary detaches it from the result.
            BaseResourceTypeTotals = itemResult.ResourceTypeTotals
                .ToDictionary(k => k.Key, v => v.Value);

            // All six flags are set to false whatever the item's own settings are.
            ReceivesOverhead = false;
            ReceivesMargin = false;
            ReceivesPreAdjustment = false;
            ReceivesPostAdjustment = false;
            ReceivesRiskAndOpportunities = false;
            ReceivesHiddenItem = false;
        }

        public System.Guid Id { get; private set; }
        public string Name { get; private set; }
        public CostScheduleItemMode Mode { get; private set; }
        public CostScheduleItemType ItemType { get; private set; }
        /// <summary>
        /// The constructor never assigns these three, so they keep their defaults: the enum's zero
        /// value, null and 0.
        /// </summary>
        public NominationType NominationType { get; private set; }
        public decimal? ProvisionalSum { get; private set; }
        public decimal NominationValue { get; private set; }
        public decimal? LockedSellRate { get; private set; }

        public decimal Quantity { get; private set; }
        public decimal EstimatedTotal { get; private set; }
        public decimal EstimatedRate { get; private set; }

        public bool ReceivesOverhead { get; private set; }
        public bool ReceivesMargin { get; private set; }
        public bool ReceivesPreAdjustment { get; private set; }
        public bool ReceivesPostAdjustment { get; private set; }
        public bool ReceivesRiskAndOpportunities { get; private set; }
        public bool ReceivesHiddenItem { get; private set; }

        public ResourceUsage ResourceUsage { get; private set; }
        public System.Collections.Generic.IDictionary<Enums.ResourceType, decimal?> BaseResourceTypeTotals { get; private set; }
    }
}
