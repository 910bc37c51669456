/*
 * Declares one check that returns, as a boolean, whether a cost schedule item is invalid to
 * allocate.
 */
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IAllocationCheckDomainService
    {
        bool IsInvalidToAllocate(ICostScheduleItem item);
    }
}
