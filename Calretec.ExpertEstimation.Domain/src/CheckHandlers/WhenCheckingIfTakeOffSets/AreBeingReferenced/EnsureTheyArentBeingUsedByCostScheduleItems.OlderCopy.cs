/*
 * Finds where take-off defines from the take-off sets named in a
 * TakeOffSetsAreBeingReferencedCheck are referenced by direct and overhead cost schedule results.
 * Check gathers the define names of the selected sets. It then runs two scans over each schedule:
 * one on the schedule lines' own referenced defines, one on their cost estimate lines. Each match
 * is recorded on the check's two lists; the handler only adds entries and returns nothing.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Calculations.Results;
using Calretec.ExpertEstimation.Domain.Checks.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Constants;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Properties;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfTakeOffSets.AreBeingreferenced
{
    public class EnsureTheyArentBeingUsedByCostScheduleItems : CheckHandlerBase, ICarryOutChecks<TakeOffSetsAreBeingReferencedCheck>
    {
        readonly IDirectCostScheduleCalculationResultsRepository _directCostScheduleCalculationResultsRepository;
        readonly IOverheadCostScheduleCalculationResultsRepository _overheadCostScheduleCalculationResultsRepository;
        readonly ITakeOffSetRepository _takeOffSetRepository;

        public EnsureTheyArentBeingUsedByCostScheduleItems(ITakeOffSetRepository takeOffSetRepository, IDirectCostScheduleCalculationResultsRepository directCostScheduleCalculationResultsRepository, IOverheadCostScheduleCalculationResultsRepository overheadCostScheduleCalculationResultsRepository)
        {
            _takeOffSetRepository = takeOffSetRepository;
            _directCostScheduleCalculationResultsRepository = directCostScheduleCalculationResultsRepository;
            _overheadCostScheduleCalculationResultsRepository = overheadCostScheduleCalculationResultsRepository;
        }

        public void Check(TakeOffSetsAreBeingReferencedCheck check)
        {
            var takeOffSets = _takeOffSetRepository.GetForRead(check.ProjectId, false);
            // Only take-off sets whose Id is in check.TakeOffSetIds are kept. An empty id list
            // therefore yields no define names, and neither scan records anything.
            var relevantTakeOffSets = takeOffSets.Items.Where(t => check.TakeOffSetIds.Contains(t.Id));

            // Flattens the define names of every selected set into one array. For example, sets A
            // {Width, Height} and B {Depth} give [Width, Height, Depth].
            var defineNamesToCheck = relevantTakeOffSets.SelectMany(tos => tos.TakeOffDefineList.Items.Select(d => d.Name)).ToArray();

            // Cast lets direct and overhead results share the same two scan methods. Each scan
            // enumerates the sequence separately.
            var directCostScheduleResults = _directCostScheduleCalculationResultsRepository.GetForRead(check.ProjectId, false).Items.Cast<ICostScheduleItemCalculationResult>();

            // Resources.DirectCostSchedule is the schedule label written into each description.
            CheckForUsageOnScheduleItem(check, directCostScheduleResults, defineNamesToCheck, Resources.DirectCostSchedule);
            CheckForUsageOnCostEstimate(check, directCostScheduleResults, defineNamesToCheck, Resources.DirectCostSchedule);

            var overheadCostScheduleResults = _overheadCostScheduleCalculationResultsRepository.GetForRead(check.ProjectId, false).Items.Cast<ICostScheduleItemCalculationResult>();

            CheckForUsageOnScheduleItem(check, overheadCostScheduleResults, defineNamesToCheck, Resources.OverheadCostSchedule);
            CheckForUsageOnCostEstimate(check, overheadCostScheduleResults, defineNamesToCheck, Resources.OverheadCostSchedule);
        }

        /// <summary>
        /// Only defines with TakeOffDefine scope count. A define with the same name but another scope
        /// is ignored. A line that references several matching defines adds one entry for each of
        /// them.
        /// </summary>
        static void CheckForUsageOnScheduleItem(TakeOffSetsAreBeingReferencedCheck check, IEnumerable<ICostScheduleItemCalculationResult> results, IEnumerable<string> defineNamesToCheck, string scheduleName)
        {
            foreach (var result in results.Where(r => r.ReferencedDefines.Values.Any(d => d.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name))))
            {
                foreach (var define in result.ReferencedDefines.Values.Where(d => d.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name)))
                {
                    check.ReferenceDescriptions.Add("{0} - Referenced on {1} Line: {2}".FormatWith(define.Name, scheduleName, result.LineNumber));
                    check.DefineNamesBeingReferenced.Add(define.Name);
                }
            }
        }

        /// <summary>
        /// Uses the same matching rule as the schedule-line scan, applied to each result's cost
        /// estimate lines. Results with a null CostEstimateCalculationResult are skipped before
        /// LineResults is read.
        /// </summary>
        static void CheckForUsageOnCostEstimate(TakeOffSetsAreBeingReferencedCheck check, IEnumerable<ICostScheduleItemCalculationResult> results, IEnumerable<string> defineNamesToCheck, string scheduleName)
        {
            foreach (var result in results.Where(r => r.CostEstimateCalculationResult != null
                && r.CostEstimateCalculationResult.LineResults.Any(l => l.ReferencedDefines.Values.Any(d => d.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name)))))
            {
                foreach (var line in result.CostEstimateCalculationResult.LineResults.Where(l => l.ReferencedDefines.Values.Any(d => d.Scope == DefinedValueType.TakeOffDefine && defineNamesToCheck.Contains(d.Name))))
                {
                    // Iterates ReferencedDefines as key/value pairs, so the define is read through
                    // Value. Each match gives both line numbers, for example "Width - Referenced
                    // on <label> Line: 12 Cost Estimate Line: 3".
                    foreach (var define in line.ReferencedDefines.Where(x => x.Value.Scope == DefinedValueType.TakeOffDefine).Where(source => defineNamesToCheck.Contains(source.Value.Name)))
                    {
                        check.ReferenceDescriptions.Add(string.Format("{0} - Referenced on {1} Line: {2} Cost Estimate Line: {3}", define.Value.Name, scheduleName, result.LineNumber, line.LineNumber));
                        check.DefineNamesBeingReferenced.Add(define.Value.Name);
                    }
                }
            }
        }
    }
}
