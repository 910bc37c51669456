/*
 * Builds on IProjectModelDataProvider to expose DirectCostScheduleItemSpreadResultModel entries
 * and one IDirectCostScheduleSummaryResultModel summary.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Spread;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Spread;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces
{
    public interface ISpreadResultsProvider : IProjectModelDataProvider
    {
        IEnumerable<DirectCostScheduleItemSpreadResultModel> Items { get; }
        IDirectCostScheduleSummaryResultModel SummaryResultModel { get; }
    }
}
