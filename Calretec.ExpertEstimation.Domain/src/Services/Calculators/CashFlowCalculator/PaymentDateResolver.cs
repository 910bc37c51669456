/*
 * Maps a resource's cost date to the date it is paid: the first processing date on or after it, or
 * the date itself when the resource has no processing dates or the date falls after the last one.
 * Each result is memoised per resource and date in the context's PaymentDateCache.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.CalculationModels;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.Contexts;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator
{
    public static class PaymentDateResolver
    {
        public static DateTime GetResourceTypePaymentDate(Guid elementId, DateTime periodEndDate, ICashFlowScenarioCalculationContext context)
        {
            if (context.PaymentDateCache.TryGetValue(new Tuple<Guid, DateTime>(elementId, periodEndDate),
                out var cachedValue))
                return cachedValue;
            DateTime returnDate;
            if (!context.CostPaymentProcessingItemCalculationModelsById.TryGetValue(elementId,
                out ICostPaymentProcessingItemCalculationModel? model) || !model.ProcessingDates.Any())
            {
                returnDate = periodEndDate;
            }
            else
            {
                var dates = model.OrderedProcessingDates;
                // A date later than every processing date is paid on that same date.
                if (periodEndDate > dates.Last())
                {
                    returnDate = periodEndDate;
                }
                else
                {
                    // BinarySearch needs OrderedProcessingDates to be sorted. On a miss it returns
                    // the complement of the index of the next larger date; with dates 10 and 20,
                    // an input of 15 gives ~1, so 20 is returned.
                    var index = dates.BinarySearch(periodEndDate);
                    if (index >= 0)
                    {
                        returnDate = dates[index];
                    }
                    else if (~index == dates.Count)
                    {
                        returnDate = dates.Last();
                    }
                    else
                    {
                        returnDate = dates[~index];
                    }
                }
            }

            // Every branch is cached, including the fallbacks that return the input date.
            context.PaymentDateCache[new Tuple<Guid, DateTime>(elementId, periodEndDate)] = returnDate;
            return returnDate;
        }
    }
}
