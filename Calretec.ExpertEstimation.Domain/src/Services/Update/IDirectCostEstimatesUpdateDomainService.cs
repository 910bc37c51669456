using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Updates the cost estimates of the direct cost schedule.
    /// </summary>
    public interface IDirectCostEstimatesUpdateDomainService : ICostEstimatesUpdateDomainService
    {
    }
}
