using Calretec.ExpertEstimation.Domain.Models.Metrics;

namespace Calretec.ExpertEstimation.Domain.Services.Controller.Metrics
{
    /// <summary>
    /// Controller for the calculated results of a project's metric calculation sheets.
    /// </summary>
    public interface IMetricsCalculationResultControllerService : IResultControllerService<IMetricCalculationSheetCalculationResultDomainModel>
    {
    }
}
