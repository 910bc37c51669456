/*
 * Removes cash flow scenarios and activities from a project's scenario aggregate, which is loaded
 * for writing through the unit of work held by the base class. Scenario deletion returns DTOs of
 * the removed scenarios so they can be put back. Activity deletion finds each activity's owner,
 * can add owners left empty, removes subtrees from the highest activity number down and shifts
 * later numbers to close the gap. The cost-schedule and code-set paths pick matching activities
 * per scenario, strip predecessor links to them first, run the same removal, and register one undo
 * step holding the removed activities and the original predecessor lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.UndoSteps.Activities;
using Calretec.ExpertEstimation.Dtos.Activities;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Cashflow;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
    public class CashFlowDeletionDomainService :
        DomainServiceThatWritesAggregates,
        ICashFlowDeletionDomainService
    {
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;

        public CashFlowDeletionDomainService(ICashFlowScenariosRepository cashFlowScenariosRepository, IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
        }

        /// <summary>
        /// Deletes all given ids in one call on the aggregate; each scenario it returns is wrapped
        /// in a CashFlowScenarioDto for re-insertion.
        /// </summary>
        public DeleteScenariosResponse DeleteScenarios(Guid projectId, List<Guid> ids)
        {
            var deletedScenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork).DeleteScenarios(ids.ToArray())
                .Select(s => new CashFlowScenarioDto(s))
                .ToList();
            return new DeleteScenariosResponse
            {
                ReInsertModels = deletedScenarios
            };
        }

        /// <summary>
        /// The scenario must exist, since First throws otherwise. Returns one re-insert record per
        /// removed subtree root, holding the owner's id and, when the owner is an activity, its
        /// number.
        /// </summary>
        public ReinsertActivityDto[] DeleteActivities(Guid projectId, Guid scenarioId, List<Guid> activityIds, bool deleteEmptyParents)
        {
            var scenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork);
            var scenario = scenarios.Scenarios.First(s => s.Id == scenarioId);
            var reinserts = new List<ReinsertActivityDto>();
            // Each entry pairs an activity with its owner: the parent activity found by
            // ActivityHelper, or the scenario for a top-level activity.
            var activitiesToRemove = activityIds.Select(id => new
                {
                    id,
                    activity = ActivityHelper.FindActivity(id, scenario.Activities)
                })
                .Select(a => new
                {
                    a.activity, parent = (ActivityHelper.FindParent(a.activity, scenario) ?? (IOwnActivities)scenario) as IOwnActivities
                })
                .ToList()
                ;
            if (deleteEmptyParents)
            {
                // An owner whose child count equals the number of its children being removed would
                // be left empty. Groups are built from the list as it stood before any owner was
                // added, so this reaches one level up.
                foreach (var parentGroup in activitiesToRemove
                    .GroupBy(a => a.parent)
                    .Where(g => g.Key.Activities.Count() == g.Count()))
                {
                    // A parent is added only when it is not already queued for removal. Only an
                    // emptied owner that is an activity is added; the scenario itself is never
                    // removed here.
                    if (parentGroup.Key is IActivity && activitiesToRemove.All(a => a.activity != parentGroup.Key))
                    {
                        var parent = (IActivity)parentGroup.Key;
                        activitiesToRemove.Add(new { activity = parent, parent = (ActivityHelper.FindParent(parent, scenario) ?? (IOwnActivities)scenario) as IOwnActivities });
                    }
                }
            }
            // Entries whose owner is itself being removed need no separate removal, because
            // removing the owner takes its whole subtree.
            var nestedRemoves = activitiesToRemove
                .Where(a => activitiesToRemove.Any
                    (aa => aa.activity.Id == a.parent.Id))
                .ToArray();
            // Removing the highest numbers first means each renumbering only touches activities
            // after the one removed, so the numbers of entries not yet processed stay valid.
            foreach (var a in activitiesToRemove.Except(nestedRemoves).OrderByDescending(a => a.activity.ActivityNumber))
            {
                if (a.parent != null)
                {
                    // Read before removal so the re-insert record still names the owner's number.
                    var parentActivityNumber = (a.parent as IActivity)?.ActivityNumber;
                    // Counts the activity plus everything Flatten returns for it; e.g. an activity
                    // numbered 10 with three entries in Flatten gives -4, so activities from 11 on
                    // move down by four and 14 becomes 10.
                    var offset = 0 - (a.activity.Flatten().Length + 1);
                    a.parent.RemoveActivity(projectId, scenarioId, (Activity)a.activity);
                    reinserts.Add(new ReinsertActivityDto(scenario, a.activity, a.parent.Id, parentActivityNumber));
                    ActivityHelper.OffsetActivityNumbers(scenario, projectId, a.activity.ActivityNumber + 1, offset);
                }
            }
            return reinserts.ToArray();
        }

        public void DeleteActivitiesForCostScheduleItems(Guid projectId, IEnumerable<ICostScheduleItem> costScheduleItems)
        {
            var scenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork);
            var costScheduleItemIds = costScheduleItems.Select(csi => csi.Id).ToArray();
            // Only scenarios whose activities come from the cost schedule are searched; an
            // activity at any depth matches when any given item id is a key in its direct or
            // overhead cost allocations.
            var deleteRequests = scenarios.Scenarios
                .Where(s => s.ActivitySource == ActivitySource.CostSchedule)
                .Select(s => new DeleteActivityRequest
                {
                    Scenario = s,
                    Activities = s.Flatten()
                        .Where(a => costScheduleItemIds.Any(id => a.DirectCostAllocations.ContainsKey(id) || a.OverheadCostAllocations.ContainsKey(id)))
                        .ToArray()
                })
                .ToArray();
            // Owners emptied by these removals are deleted as well.
            DeleteActivities(projectId, deleteRequests, true);
        }

        public void DeleteActivitiesForCodes(Guid projectId, Guid codeSetId, IEnumerable<ICode> codes)
        {
            var scenarios = _cashFlowScenariosRepository.GetForWrite(projectId, UnitOfWork);
            var codeIds = codes.Select(csi => csi.Id).ToArray();
            // Only scenarios built from the given code set are searched; every activity in them
            // needs a CodeId, since Value throws on an empty one.
            var deleteRequests = scenarios.Scenarios
                .Where(s => s.ActivitySource == ActivitySource.CodeSet && s.CodeSetId == codeSetId)
                .Select(s => new DeleteActivityRequest
                {
                    Scenario = s,
                    Activities = s.Flatten()
                        .Where(a => codeIds.Contains(a.CodeId.Value))
                        .ToArray()
                })
                .ToArray();
            // Emptied owners are kept on this path.
            DeleteActivities(projectId, deleteRequests, false);
        }

        /// <summary>
        /// Works scenario by scenario: predecessor links to the requested activities are removed
        /// before the removal renumbers anything, because links are matched by activity number.
        /// </summary>
        private void DeleteActivities(Guid projectId, DeleteActivityRequest[] deleteRequests, bool deleteEmptyParents)
        {
            var deletedActivities = new List<ReinsertActivityDto>();
            var updatedPredecessors = new List<UpdatePredecessorsRequestDto>();
            foreach (var request in deleteRequests)
            {
                foreach (var reinsert in request.Activities)
                {
                    foreach (var a in request.Scenario.Flatten())
                    {
                        var pre = a.Predecessors.Where(p =>
                                (ActivityHelper.ParsePredecessor(p).ActivityNumber != reinsert.ActivityNumber)
                            )
                            .ToArray();
                        if (pre.Length != a.Predecessors.Length)
                        {
                            // Stores the list as it was before this change so undo can restore it;
                            // an activity touched by several deletions is recorded once per
                            // change.
                            updatedPredecessors.Add(
                                new UpdatePredecessorsRequestDto(request.Scenario.Id, a.Id, a.Predecessors));
                            a.SetPredecessors(projectId, request.Scenario.Id, pre);
                        }
                    }
                }

                var deleted = DeleteActivities(projectId, request.Scenario.Id, request.Activities.Select(a => a.Id).ToList(), deleteEmptyParents);
                deletedActivities.AddRange(deleted);
            }

            // One undo step covers every scenario in the batch, collecting the re-insert records
            // and predecessor changes gathered above.
            UnitOfWork.UndoableOperation.Include<UndoActivityDeletionStep>(step =>
            {
                step.ProjectId = projectId;
                step.Activities = deletedActivities.ToArray();
                step.PredecessorUpdates = updatedPredecessors.ToArray();
            });
            UnitOfWork.UndoableOperation.ReverseUndoOrder = true;
        }

        /// <summary>
        /// Pairs a scenario with the activities chosen for removal from it.
        /// </summary>
        private class DeleteActivityRequest
        {
            public ICashFlowScenario Scenario { get; set; }
            public IActivity[] Activities { get; set; }
        }
    }
}
