/*
 * Group resource result whose rate is set by SetCalculatedRate, which takes the change time and a
 * flag about modifying the rate-changed date.
 */
using System;

namespace Calretec.ExpertEstimation.Interfaces
{
    public interface IGroupResourceCalculationResult : IResourceCalculationResult, IResourceCalculationResultSummary, IResourceForAccumulatingUsage, IGroupResourceCalculationResultSummary, IGetPersisted
    {
        void SetCalculatedRate(decimal calculatedRate, DateTimeOffset rateChanged, bool modifyRateChangedDate);
    }
}
