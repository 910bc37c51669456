using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.Resources
{
    /// <summary>
    /// Reverses a resource substitution on codes in one project, swapping both plain resource
    /// allocations and group cost estimate line allocations back through a per-code resource id map.
    /// </summary>
    public class UndoCodeResourceSubstitutionStep : UndoableOperationStep
    {
        readonly ICodeSetRepository _codeSetRepository;

        public UndoCodeResourceSubstitutionStep(IUnitOfWork unitOfWork, ICodeSetRepository codeSetRepository)
            : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
        }

        public Guid ProjectId { get; set; }
        /// <summary>
        /// Keyed by code id; each inner map goes from the current resource id to the id to
        /// restore.
        /// </summary>
        public IDictionary<Guid, IDictionary<Guid, Guid>> ResourceMap { get; set; }

        public override bool Execute(UndoContext context)
        {
            var codeSetTree = _codeSetRepository.GetForWrite(ProjectId, UnitOfWork);

            var allocationsByCodeSetId = new Dictionary<Guid, List<ICode>>();
            var groupAllocationsByCodeSetId = new Dictionary<Guid, List<ICode>>();

            // Any locked code touched by the map aborts the whole step with an exception, but
            // changes already made to earlier codes in this pass stay applied.
            var lockedRecordIds = context.ProjectLocks.Select(l => l.RecordId).ToHashSet();

            foreach (var codeSet in codeSetTree.Items)
            {
                foreach (var code in codeSet.Items)
                {
                    if (!ResourceMap.ContainsKey(code.Id)) { continue; }

                    var resourceMap = ResourceMap[code.Id];

                    // Iterates a copy because the swap below changes the collection being
                    // enumerated.
                    foreach (var resourceId in code.ResourceIds.ToArray())
                    {
                        if (resourceMap.ContainsKey(resourceId))
                        {
                            if (lockedRecordIds.Contains(code.Id)) { throw new ExpertEstimationException("Substitution cannot be performed because a code is locked."); }

                            // A code is added once per swapped resource, so a code with two mapped
                            // ids appears twice in the list for its code set.
                            if (allocationsByCodeSetId.ContainsKey(codeSet.Id))
                            {
                                allocationsByCodeSetId[codeSet.Id].Add(code);
                            }
                            else
                            {
                                allocationsByCodeSetId[codeSet.Id] = new List<ICode> { code };
                            }

                            code.RemoveResourceId(resourceId);
                            code.AddResourceId(resourceMap[resourceId]);
                            // Scheduled once per swapped id; duplicates for the same code set
                            // are left to the unit of work.
                            UnitOfWork.ScheduleCalculation(ProjectId, ScheduledCalculationType.CodeAllocation, new[] { codeSet.Id }, false);
                        }
                    }

                    // Copy of the keys, since entries are added and removed from this dictionary
                    // inside the loop.
                    foreach (var groupAllocation in code.GroupResourceCostEstimateLines.Keys.ToArray()) // Loop through a copy
                    {
                        if (resourceMap.ContainsKey(groupAllocation))
                        {
                            if (lockedRecordIds.Contains(code.Id)) { throw new ExpertEstimationException("Substitution cannot be performed because a code is locked."); }

                            var newResourceName = resourceMap[groupAllocation];

                            if (groupAllocationsByCodeSetId.ContainsKey(codeSet.Id))
                            {
                                groupAllocationsByCodeSetId[codeSet.Id].Add(code);
                            }
                            else
                            {
                                groupAllocationsByCodeSetId[codeSet.Id] = new List<ICode> { code };
                            }

                            // Add the new one
                            if (!code.GroupResourceCostEstimateLines.ContainsKey(newResourceName))
                            {
                                code.GroupResourceCostEstimateLines.Add(newResourceName, new List<Guid>());
                            }

                            // Copy it over
                            var oldAllocations = code.GroupResourceCostEstimateLines[groupAllocation];
                            // Must run before the Remove below, which drops the old list from the
                            // dictionary.
                            code.GroupResourceCostEstimateLines[newResourceName].AddRange(oldAllocations);

                            // Then remove existing one
                            code.GroupResourceCostEstimateLines.Remove(groupAllocation);


                            UnitOfWork.ScheduleCalculation(ProjectId, ScheduledCalculationType.CodeAllocation, new[] { codeSet.Id }, false);
                        }
                    }
                }
            }

            // One fact per code set, raised only after every rename succeeded so no fact is
            // emitted for a step that threw.
            foreach (var @event in allocationsByCodeSetId)
            {
                DomainFacts.Raise(new ResourceCodeAllocationUpdated(ProjectId, @event.Value.ToArray(), @event.Key));
            }

            foreach (var @event in groupAllocationsByCodeSetId)
            {
                DomainFacts.Raise(new GroupResourceCostEstimateLineAllocationsUpdated(ProjectId, @event.Value.ToArray(), @event.Key));
            }

            return true;
        }
    }
}
