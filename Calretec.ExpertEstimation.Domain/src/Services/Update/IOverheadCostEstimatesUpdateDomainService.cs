using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Updates the cost estimates of the overhead cost schedule.
    /// </summary>
    public interface IOverheadCostEstimatesUpdateDomainService : ICostEstimatesUpdateDomainService
    {
    }
}
