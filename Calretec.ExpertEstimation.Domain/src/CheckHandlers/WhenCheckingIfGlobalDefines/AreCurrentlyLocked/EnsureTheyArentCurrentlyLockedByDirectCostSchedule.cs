/*
 * Reports global defines that cannot be changed because a locked direct cost schedule item
 * references them. Check loads the project's direct cost schedule calculation results and the
 * schedule itself, maps each schedule item id to its line number, and passes both to
 * CheckCostSchedule, which writes its findings back onto the check object. Only items whose id
 * appears as a RecordId in the check's project locks are reported, so unlocked items that
 * reference the defines are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.GlobalDefines;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfGlobalDefines.AreCurrentlyLocked
{
    public class EnsureTheyArentCurrentlyLockedByDirectCostSchedule
        : CheckHandlerBase, ICarryOutChecks<AreCurrentlyLockedCheck>
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;

        public EnsureTheyArentCurrentlyLockedByDirectCostSchedule(IDirectCostScheduleRepository directCostScheduleRepository,
            IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
        }

        public void Check(AreCurrentlyLockedCheck check)
        {
            DirectCostScheduleCalculationResults costScheduleCalculationResults = _directCostScheduleCalculationResultsRepository.GetForRead(check.ProjectId);
            // The schedule is read only to turn item ids into the line numbers shown in the
            // descriptions, since the calculation results are keyed and matched by id.
            Dictionary<Guid, int> itemLineNumberById = _directCostScheduleRepository.GetForRead(check.ProjectId).ItemsById.Values.ToDictionaryWithCapacity(k => k.Id, v => v.LineNumber);

            string[] defineNamesToCheck = check.DefineNames;
            CheckCostSchedule(check, costScheduleCalculationResults, itemLineNumberById, defineNamesToCheck);
        }

        private static void CheckCostSchedule(AreCurrentlyLockedCheck check, DirectCostScheduleCalculationResults results,
            IDictionary<Guid, int> itemLineNumberById, string[] defineNamesToCheck)
        {
            // The filter keeps result items that reference at least one define of GlobalDefine
            // scope whose name is in the checked list; a define with a matching name but another
            // scope does not count.
            foreach (IDirectCostScheduleItemCalculationResult csiResult in results.ItemsById.Values
                .Where(l => l.ReferencedDefines.Values.Any(d =>
                    d.Scope == DefinedValueType.GlobalDefine && defineNamesToCheck.Contains(d.Name))))
            {
                // Locks are matched by id alone, so an item is reported only if some project
                // lock's RecordId equals the item's id.
                if (check.ProjectLocks.Any(l => l.RecordId == csiResult.Id))
                {
                    foreach (var referencedDefine in csiResult.ReferencedDefines.Where(x =>
                        x.Value.Scope == DefinedValueType.GlobalDefine && defineNamesToCheck.Contains(x.Value.Name)))
                    {
                        // One entry is added per matching define, each description together with
                        // its define name, so an item referencing checked defines A and B adds the
                        // same line description twice, once with A and once with B.
                        check.ReferenceDescriptions.Add($"Direct Cost Schedule Line: {itemLineNumberById.GetValueOrDefault(csiResult.Id)}");
                        check.DefineNamesBeingReferenced.Add(referencedDefine.Value.Name);
                    }
                }
            }
        }
    }
}
