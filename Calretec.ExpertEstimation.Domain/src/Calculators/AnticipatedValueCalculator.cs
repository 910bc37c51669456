/*
 * Derives an item's anticipated rate and total from one anticipated value, entered either as a
 * total or as a rate. It then writes the estimated rate's relative gap from that rate into the
 * supplied result object.
 */
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Calculators
{
    public class AnticipatedValueCalculator : IAnticipatedValueCalculator
    {
        public void Calculate(ICostScheduleItem item, CostScheduleItemCalculationResult itemResult) {
            bool isCategory = item.ItemType == CostScheduleItemType.RateOnly;

            // A missing or zero quantity or value clears both outputs and returns early, which
            // keeps the divisions below from dividing by zero and leaves the percentage difference
            // as it was.
            if (item.Quantity.IsNullOrZero() || item.AnticipatedValue.IsNullOrZero())
            {
                itemResult.AnticipatedRate = null;
                itemResult.AnticipatedTotal = null;

                return;
            }

            if (item.AnticipatedValueType == AnticipatedValueType.AnticipatedTotal)
            {
                itemResult.AnticipatedRate = item.AnticipatedValue / item.Quantity;
                // Rate-only items keep a rate but never a total. Total 1000 over quantity 4 gives rate
                // 250.
                itemResult.AnticipatedTotal = isCategory ? null : item.AnticipatedValue;
            }
            else if (item.AnticipatedValueType == AnticipatedValueType.AnticipatedRate)
            {
                itemResult.AnticipatedRate = item.AnticipatedValue;
                // Rate 250 over quantity 4 gives total 1000.
                itemResult.AnticipatedTotal = isCategory ? null : item.AnticipatedValue * item.Quantity;
            }

            // Estimated rate 300 against anticipated rate 250 gives (300 - 250) / 250 = 0.2. If
            // the value type matches neither branch, the rate already held on itemResult is used.
            itemResult.AnticipatedPercentageDifference = (itemResult.EstimatedRate - itemResult.AnticipatedRate) / itemResult.AnticipatedRate;
        }
    }
}
