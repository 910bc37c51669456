/*
 * Reports uses of the check's global define names by items in a project's overhead cost schedule,
 * but only for items that are currently locked. Check loads the overhead schedule calculation
 * results and the schedule's line numbers, then one static scan walks the items. The scan appends
 * each location to ReferenceDescriptions and the define name to DefineNamesBeingReferenced. Only
 * the items' own references are examined here.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Domain.Checks.GlobalDefines;
using Calretec.ExpertEstimation.Domain.Entities.CostSchedule;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfGlobalDefines.AreCurrentlyLocked
{
    public class EnsureTheyArentCurrentlyLockedByOverheadCostSchedule : CheckHandlerBase, ICarryOutChecks<AreCurrentlyLockedCheck>
    {
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;

        public EnsureTheyArentCurrentlyLockedByOverheadCostSchedule(IOverheadCostScheduleRepository overheadCostScheduleRepository, IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository)
        {
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
        }

        public void Check(AreCurrentlyLockedCheck check)
        {
            var results = _overheadCostScheduleCalculationResultsRepository.GetForRead(check.ProjectId, false);
            // Line numbers are keyed by schedule item Id and later looked up with a result item's
            // Id.
            var itemLineNumberById = _overheadCostScheduleRepository.GetForRead(check.ProjectId, false).ItemsById.Values.ToDictionaryWithCapacity(k => k.Id, v => v.LineNumber);
            var defineNamesToCheck = check.DefineNames;

            CheckCostSchedule(check, results, itemLineNumberById, defineNamesToCheck);
        }



        /// <summary>
        /// A define used only by unlocked items is not reported, even when its name is in the
        /// checked list.
        /// </summary>
        private static void CheckCostSchedule(AreCurrentlyLockedCheck check, OverheadCostScheduleCalculationResults results, IDictionary<System.Guid, int> itemLineNumberById, string[] defineNamesToCheck)
        {
            foreach (var csiResult in results.ItemsById.Values.Where(l => l.ReferencedDefines.Values.Any(d => d.Scope == DefinedValueType.GlobalDefine && defineNamesToCheck.Contains(d.Name))))
            {
                // A lock counts when its RecordId equals the result item's Id, and ProjectLocks is
                // scanned once for each candidate item.
                if (!check.ProjectLocks.Any(l => l.RecordId == csiResult.Id))
                    continue;

                foreach (var defineByName in csiResult.ReferencedDefines.Where(x => x.Value.Scope == DefinedValueType.GlobalDefine).Where(source => defineNamesToCheck.Contains(source.Value.Name)))
                {
                    check.ReferenceDescriptions.Add($"Overhead Cost Schedule Line: {itemLineNumberById.GetValueOrDefault(csiResult.Id)}");
                    check.DefineNamesBeingReferenced.Add(defineByName.Value.Name);
                }
            }
        }
    }
}
