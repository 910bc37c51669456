/*
 * Tells whether an item's rate source is a calculated one by passing its RateSourceId to
 * RateSourceCalculator's check.
 */
namespace Calretec.ExpertEstimation.Domain.Extensions
{
    using Calretec.ExpertEstimation.Interfaces;
    using Calretec.ExpertEstimation.Services.Calculators.RateSource;

    public static class IHaveRateSourceFieldsExtensions
    {
        public static bool IsCalculatedRateSource(this IHaveRateSourceFields rateItem)
        {
            return RateSourceCalculator.IsCalculatedRateSourceId(rateItem.RateSourceId);
        }
    }
}
