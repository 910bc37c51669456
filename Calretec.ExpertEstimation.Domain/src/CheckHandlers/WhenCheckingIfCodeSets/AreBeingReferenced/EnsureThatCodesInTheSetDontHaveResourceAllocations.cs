/*
 * Adds a result message to a code set AreBeingReferencedCheck for each code, in the requested
 * sets, that has at least one resource id present in the project's resource schedule. Check loads
 * the project's code sets and resource schedule and keeps only the sets whose ids the check lists.
 * PerformCheck then scans each set's codes against the schedule's id dictionary, and messages
 * accumulate on the passed-in check.
 */
using System;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Checks.CodeSets;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfCodeSets.AreBeingReferenced
{
    public class EnsureThatCodesInTheSetDontHaveResourceAllocations : CheckHandlerBase, ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly ICodeSetRepository _codeSetRepository;

        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public EnsureThatCodesInTheSetDontHaveResourceAllocations(
            ICodeSetRepository codeSetRepository,
            IResourceScheduleRepository resourceScheduleRepository)
        {
            _codeSetRepository = codeSetRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            var codeSets = _codeSetRepository.GetForRead(check.ProjectId, false);

            var resourceSchedule = _resourceScheduleRepository.GetForRead(check.ProjectId, false);

            // Sets whose ids are not listed are skipped, and a listed id with no matching set
            // produces no message.
            foreach (var codeSet in codeSets.Items.Where(c => check.CodeSetIds.Contains(c.Id)).ToArray())
            {
                PerformCheck(codeSet, resourceSchedule.ItemsById, check);
            }
        }

        private void PerformCheck(ICodeSet codeSet, System.Collections.Generic.IDictionary<Guid, IUpdatableResource> resourcesById, AreBeingReferencedCheck check)
        {
            // A code matches when any of its ResourceIds is a key in the schedule; Any stops at
            // the first hit, so a code gets one message however many of its resources are
            // scheduled.
            foreach (var code in codeSet.Items.Where(code => code.ResourceIds.Any(resourcesById.ContainsKey)))
            {
                check.CheckResults.Add($"Code with name '{code.Name}' is being used.");
            }
        }
    }
}
