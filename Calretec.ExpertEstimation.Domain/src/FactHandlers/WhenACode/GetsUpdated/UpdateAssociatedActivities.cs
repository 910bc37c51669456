/*
 * Keeps activities in code-set-driven cash-flow scenarios in step with updated codes. For each
 * scenario that takes its activities from the fact's code set, each activity linked to an updated
 * code is renamed to the code's name. It is also moved when the code's parent no longer matches
 * the activity's current parent. Moves that make an activity a parent for the first time, or clear
 * a new parent's predecessors, register undo steps. Activity numbers are resequenced once per
 * scenario after all its moves.
 */
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.UndoSteps.Activities;
using Calretec.ExpertEstimation.Dtos.Activities;
using System;
using System.Linq;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.GetsUpdated
{
    public class UpdateAssociatedActivities : EventHandlerBase,
                                                IHandle<CodesUpdated>
    {
        private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;

        public UpdateAssociatedActivities(ICashFlowScenariosRepository cashFlowScenariosRepository,
                                            IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _cashFlowScenariosRepository = cashFlowScenariosRepository;
        }

        public void Handle(CodesUpdated fact)
        {
            // Updated codes are indexed by id for lookup. ToDictionary throws if the fact holds
            // the same code id twice.
            var codesById = fact.Codes.ToDictionary(c => c.Id);

            foreach (var scenario in _cashFlowScenariosRepository.GetForWrite(fact.ProjectId, UnitOfWork).Scenarios
                                                                 .Where(s => s.ActivitySource == ActivitySource.CodeSet 
                                                                             && s.CodeSetId == fact.CodeSetId))
            {
                // The tree is flattened into a fixed array before any activity is moved, so the
                // moves below do not change the list being walked. The same snapshot is used to
                // find new parents.
                var scenarioActivities = scenario.Flatten().OfType<Activity>().ToArray();
                var activitiesToUpdate = scenarioActivities.Where(a => a.CodeId.HasValue && codesById.ContainsKey(a.CodeId.Value));

                if (activitiesToUpdate.Any())
                {
                    foreach (var activity in activitiesToUpdate)
                    {
                        var code = codesById[activity.CodeId.Value];

                        activity.SetName(fact.ProjectId, scenario.Id, code.Name);

                        SetActivityParent(fact.ProjectId, activity, scenario, code, scenarioActivities);
                    }

                    // Numbers are resequenced only in scenarios where at least one activity
                    // matched an updated code.
                    ActivityHelper.ResequenceActivityNumbers(fact.ProjectId, scenario);
                }
            }
        }

        /// <summary>
        /// Moves an activity so its parent matches the code's parent. A ParentId of Guid.Empty
        /// means the activity belongs at the scenario's top level. FindParent returning null means
        /// the activity is at the top level now.
        /// </summary>
        private void SetActivityParent(Guid projectId, Activity activity, CashFlowScenario scenario, ICode code, Activity[] scenarioActivities)
        {
            var currentParent = (IActivity)ActivityHelper.FindParent(activity, scenario);

            // The activity moves only when the parents differ. At the top level, it moves only if
            // the code now has a parent. Under a parent, it moves if that parent's code id differs
            // from code.ParentId. For example, an activity under P whose code now has parent Q is
            // detached from P and placed under the activity whose CodeId is Q.
            if (currentParent == null 
                ? code.ParentId != Guid.Empty 
                : currentParent.CodeId != code.ParentId)
            {
                ((IOwnActivities)currentParent ?? scenario).RemoveActivity(projectId, scenario.Id, activity);

                if (code.ParentId == Guid.Empty)
                {
                    scenario.AddActivity(projectId, scenario.Id, activity);
                }
                else
                {
                    // Single throws unless exactly one activity in the scenario carries the parent
                    // code id.
                    var newParent = scenarioActivities.Single(a => a.CodeId == code.ParentId);

                    // This is read before the activity is added, so it tells whether this move
                    // makes the target a parent for the first time.
                    var newParentHasNoChildren = newParent.Activities.None();

                    newParent.AddActivity(projectId, scenario.Id, activity);

                    // In that case, an undo step records the new parent's start and finish dates
                    // as they stand after the add.
                    if (newParentHasNoChildren)
                        UnitOfWork.UndoableOperation.Include<UndoSyncParentActivityDatesStep>(step =>
                        {
                            step.ProjectId = projectId;
                            step.UpdateRequestDto = new UpdateStartAndFinishDatesRequestDto(scenario.Id, newParent.Id, newParent.StartDate, newParent.FinishDate);
                        });

                    // Any predecessors the new parent has are cleared. SetPredecessors returns the
                    // previous list, which goes into the undo step.
                    if (newParent.Predecessors.Any())
                    {
                        var previousPredecessors = newParent.SetPredecessors(projectId, scenario.Id, Array.Empty<string>());

                        UnitOfWork.UndoableOperation.Include<UndoClearPredecessorsStep>(step =>
                        {
                            step.ProjectId = projectId;
                            step.PredecessorUpdate = new UpdatePredecessorsRequestDto(scenario.Id, newParent.Id, previousPredecessors);
                        });
                    }
                }
            }
        }
    }
}
