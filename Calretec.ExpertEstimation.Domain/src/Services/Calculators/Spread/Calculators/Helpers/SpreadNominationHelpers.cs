/*
 * Works out a spread item's fixed sell total from its nomination type, and reports whether an item
 * is flagged to receive any kind of spread.
 */
using System.Security.AccessControl;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.SpreadItemCalculators;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.Spread.Calculators.Helpers
{
    public class SpreadNominationHelpers : ISpreadNominationHelpers
    {
        public decimal? CalculateNominatedTotal(ISpreadItemCalculatorContext itemContext)
        {
            // Operands are nullable, so a null estimate, nomination value or quantity makes the
            // result null. For example, Percentage with estimate 1000 and value 0.1 gives 1100,
            // and Rate 5 at quantity 20 gives 100. Any unlisted nomination type yields zero.
            return itemContext.SpreadItem.NominationType switch
            {
                NominationType.Percentage => itemContext.SpreadItem.EstimatedTotal * (decimal.One + itemContext.SpreadItem.NominationValue),
                NominationType.Rate => itemContext.SpreadItem.NominationValue * itemContext.SpreadResult.Quantity,
								// rate without r/o r/o added later
                NominationType.Total => itemContext.SpreadItem.NominationValue,
								// 'Add l/s'
                NominationType.EstimatedCost => itemContext.SpreadItem.EstimatedTotal,
								// nothing can ever receive spread
                NominationType.ZeroSell => decimal.Zero,
                // add actual value
                NominationType.None => (itemContext.SpreadItem.LockedSellRate ?? decimal.Zero) * itemContext.SpreadResult.Quantity,
                _ => decimal.Zero
            };
        }

        /// <summary>
        /// Returns true when at least one of the six receive flags is set, and false only when all
        /// six are false.
        /// </summary>
        public bool IsValidNomination(ISpreadItemCalculatorContext itemContext)
            => itemContext.SpreadItem.ReceivesHiddenItemSpread 
                || itemContext.SpreadItem.ReceivesOverheadSpread
                || itemContext.SpreadItem.ReceivesRiskAndOpportunitiesSpread 
                || itemContext.SpreadItem.ReceivesPreAdjustmentSpread
                || itemContext.SpreadItem.ReceivesMarginSpread
                || itemContext.SpreadItem.ReceivesPostAdjustmentSpread;
    }
}
