/*
 * Builds a fixed snapshot of one direct cost schedule line for the spreading calculators from the
 * line's settings and its calculation result. The constructor copies every value once and turns a
 * missing quantity, rate or contributing total into zero, so spread code reads plain decimals. All
 * setters are private, so the values stay as they were when the constructor ran.
 */
using System.Linq;

using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread
{
    public class DirectCostScheduleSpreadItem : IDirectScheduleSpreadItem
    {
        public DirectCostScheduleSpreadItem(IDirectCostScheduleItem item, IDirectCostScheduleItemCalculationResult itemResult)
        {
            Id = item.Id;
            Name = string.Format("Direct Line Number {0}", item.LineNumber);
            Mode = item.Mode;
            ItemType = item.ItemType;
            NominationType = item.NominationType;
            LockedSellRate = item.LockedSellRate;
            ProvisionalSum = item.ProvisionalSum;
            NominationValue = item.NominationValue;

            // A null quantity or rate becomes 0, so the product on the next line is never null.
            Quantity = item.Quantity ?? 0;
            EstimatedRate = itemResult.EstimatedRate ?? 0;
            // Contributing lines keep the calculated total, or 0 when it is null. Every other type
            // is recomputed: quantity 4 at rate 25 gives 100, and a missing quantity gives 0
            // whatever the result's total is.
            EstimatedTotal = ItemType == CostScheduleItemType.Contributing ? itemResult.EstimatedTotal ?? 0 : Quantity * EstimatedRate;

            ResourceUsage = itemResult.ResourceUsage;
            // Group totals are dropped, so only non-group resource types remain. ToDictionary
            // builds a new dictionary, so later changes to the result's totals do not reach this
            // one.
            BaseResourceTypeTotals = itemResult.ResourceTypeTotals
                .Where(r => r.Key != ResourceType.Group)
                .ToDictionary(k => k.Key, v => v.Value);

            LineNumber = item.LineNumber;
            IsRoot = item.IsRoot;
            // The per-spread flags are copied straight from the item. Nothing here combines or
            // checks them.
            ReceivesOverhead = item.ReceivesOverheadSpread;
            ReceivesMargin = item.ReceivesMarginSpread;
            ReceivesPreAdjustment = item.ReceivesPreAdjustmentSpread;
            ReceivesPostAdjustment = item.ReceivesPostAdjustmentSpread;
            ReceivesRiskAndOpportunities = item.ReceivesRiskAndOpportunitiesSpread;
            ReceivesHiddenItem = item.ReceivesHiddenItemSpread;
            // The line's own margin type and the item type it applies to are kept next to the
            // spread flags.
            SpecificMarginType = item.MarginType;
            SpecificMarginAppliesTo = item.ApplyToItemType;
        }

        public System.Guid Id { get; private set; }
        public string Name { get; private set; }
        public CostScheduleItemMode Mode { get; private set; }
        public CostScheduleItemType ItemType { get; private set; }
        public NominationType NominationType { get; private set; }
        public decimal? LockedSellRate { get; private set; }
        public decimal? ProvisionalSum { get; private set; }
        public decimal NominationValue { get; private set; }

        public decimal Quantity { get; private set; }
        public decimal EstimatedTotal { get; private set; }
        public decimal EstimatedRate { get; private set; }

        public ResourceUsage ResourceUsage { get; private set; }
        public System.Collections.Generic.IDictionary<Enums.ResourceType, decimal?> BaseResourceTypeTotals { get; private set; }

        public int LineNumber { get; private set; }
        public bool IsRoot { get; private set; }
        public MarginType SpecificMarginType { get; private set; }
        public ApplyMarginToItemType SpecificMarginAppliesTo { get; private set; }

        public bool ReceivesOverhead { get; private set; }
        public bool ReceivesMargin { get; private set; }
        public bool ReceivesPreAdjustment { get; private set; }
        public bool ReceivesPostAdjustment { get; private set; }
        public bool ReceivesRiskAndOpportunities { get; private set; }
        public bool ReceivesHiddenItem { get; private set; }
    }
}
