using Calretec.ExpertEstimation.Calculations.Engine;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Entities;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    /// <summary>
    /// Returns true when the item may not take allocations.
    /// </summary>
    public interface IAllocationCheckDomainService
    {
        bool IsInvalidToAllocate(ICostScheduleItem item);
    }
}
