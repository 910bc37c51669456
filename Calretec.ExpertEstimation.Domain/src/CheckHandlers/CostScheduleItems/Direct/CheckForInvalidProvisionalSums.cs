/*
 * Reads a project's direct cost schedule and reports every provisional-mode item that has a
 * non-default EffectiveParentId. The result is stored on the check as item id mapped to line
 * number. The schedule is never written to, and the dictionary is empty when no item matches.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems.Direct;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.CostScheduleItems.Direct
{
    public class CheckForInvalidProvisionalSums : CheckHandlerBase,
        ICarryOutChecks<InvalidProvisionalSumsCheck>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;

        public CheckForInvalidProvisionalSums(IDirectCostScheduleRepository directCostScheduleRepository)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
        }

        public void Check(InvalidProvisionalSumsCheck check)
        {
            var invalidProvisionalSums = _directCostScheduleRepository.GetForRead(check.ProjectId).ItemsById.Values
                .Where(i => i.Mode == CostScheduleItemMode.Provisional
                            && i.EffectiveParentId != default);

            // ToDictionary throws if the same id appears twice, so every matched item value must
            // have a distinct Id.
            check.InvalidProvisionalSumLineNumbersByItemId = invalidProvisionalSums.ToDictionary(k => k.Id, v => v.LineNumber);
        }
    }
}
