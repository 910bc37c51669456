/*
 * Answers whether a project's direct cost schedule holds any non-root item, writing true or false
 * to the check's Result. The answer is kept in a field after the first call, so later calls reuse
 * it.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems.Direct;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.CostScheduleItems.Direct
{
    public class
        CheckIfThereAreParentChildRelationships : CheckHandlerBase,
        ICarryOutChecks<ParentChildRelationshipExistsCheck>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;

        /// <summary>
        /// This field is null until the first Check call, and once set it is reused by every later
        /// call on this instance.
        /// </summary>
        private bool? _cachedCheckResult;

        public CheckIfThereAreParentChildRelationships(
            IDirectCostScheduleRepository directCostScheduleRepository)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
        }

        public void Check(ParentChildRelationshipExistsCheck check)
        {
            // On later calls the stored value is returned without reading the repository, whatever
            // ProjectId the check carries. An empty schedule gives false.
            check.Result = _cachedCheckResult ??= _directCostScheduleRepository.GetForRead(check.ProjectId).ItemsById
                .Values.Any(IsChildItem);
        }

        /// <summary>
        /// Any item that is not a root counts as a child.
        /// </summary>
        private bool IsChildItem(ICostScheduleItem item)
        {
            return !item.IsRoot;
        }
    }
}
