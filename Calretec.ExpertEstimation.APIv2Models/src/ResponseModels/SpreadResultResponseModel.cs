/*
 * Describes one estimate line after pooled costs have been spread onto it. It holds numbering and
 * description, quantity with estimated rate and total, sell rate and total, nomination details,
 * the spread from each of six pools, and flags showing which pools the line receives. Every
 * numeric property stores its value unchanged and applies Trunc only on read. The nullable figures
 * stay null when unset.
 */
using System;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;

namespace Calretec.ExpertEstimation.APIv2Models.ResponseModels
{
    public class SpreadResultResponseModel
    {
        private decimal? _quantity;
        private decimal? _sellRate;
        private decimal? _sellTotal;
        private decimal? _estimatedRate;
        private decimal? _estimatedTotal;
        private decimal? _lockedSellRate;
        private decimal? _effectiveMarkup;
        /// <summary>
        /// NominationValue is the only non-nullable figure in this model, so it reads 0 when no
        /// nomination value was set.
        /// </summary>
        private decimal _nominationValue;

        public Guid Id { get; set; }
        public int LineNumber { get; set; }
        public string? ItemNumber { get; set; }
        public string? Description { get; set; }
        public string? Formula { get; set; }

        public decimal? Quantity
        {
            get => _quantity?.Trunc();
            set => _quantity = value;
        }

        public string? Unit { get; set; }

        public decimal? EstimatedRate
        {
            get => _estimatedRate?.Trunc();
            set => _estimatedRate = value;
        }

        public decimal? EstimatedTotal
        {
            get => _estimatedTotal?.Trunc();
            set => _estimatedTotal = value;
        }

        public string? ItemState { get; set; }
        public string? Mode { get; set; }
        public string? NominationType { get; set; }

        public decimal NominationValue
        {
            get => _nominationValue.Trunc();
            set => _nominationValue = value;
        }

        /// <summary>
        /// LockedSellRate and SellRate are kept as two independent values, and nothing in this
        /// model derives one from the other.
        /// </summary>
        public decimal? LockedSellRate
        {
            get => _lockedSellRate?.Trunc();
            set => _lockedSellRate = value;
        }

        public decimal? SellRate
        {
            get => _sellRate?.Trunc();
            set => _sellRate = value;
        }

        public decimal? SellTotal
        {
            get => _sellTotal?.Trunc();
            set => _sellTotal = value;
        }


        /// <summary>
        /// Each pool's spread is nullable, so a pool left unset reads null rather than an empty
        /// SpreadPoolValues.
        /// </summary>
        public SpreadPoolValues? HiddenItemSpread { get; set; }
        public SpreadPoolValues? RiskAndOpportunitySpread { get; set; }
        public SpreadPoolValues? PreMarginAdjustmentSpread { get; set; }
        public SpreadPoolValues? MarginSpread { get; set; }
        public SpreadPoolValues? OverheadSpread { get; set; }
        public SpreadPoolValues? PostMarginAdjustmentSpread { get; set; }

        /// <summary>
        /// Truncated on read like the rate figures, so a markup recomputed from the truncated rates
        /// may not match it exactly.
        /// </summary>
        public decimal? EffectiveMarkup
        {
            get => _effectiveMarkup?.Trunc();
            set => _effectiveMarkup = value;
        }

        /// <summary>
        /// All these flags default to false, so a line shows that it takes part in a pool only when
        /// its flag was set explicitly.
        /// </summary>
        public bool IsHiddenScheduleItem { get; set; }
        public bool ReceivesOverhead { get; set; }
        public bool ReceivesMargin { get; set; }
        public bool ReceivesPreAdjustment { get; set; }
        public bool ReceivesPostAdjustment { get; set; }
        public bool ReceivesHidden { get; set; }
        public bool ReceivesRiskAndOpportunities { get; set; }
        /// <summary>
        /// Optional text, null when not set.
        /// </summary>
        public string? ZeroSellText { get; set; }
    }
}
