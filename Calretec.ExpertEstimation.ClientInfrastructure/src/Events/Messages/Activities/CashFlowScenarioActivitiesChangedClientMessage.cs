/*
 * Carries a scenario id and the ids of activities to add and to remove. The constructor maps added
 * to ActivitiesToAdd and removed to ActivitiesToRemove. Both arrays are held by reference, so
 * later changes to them show through.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Activities
{
    public class CashFlowScenarioActivitiesChangedClientMessage : ClientMessageBase
    {
        public CashFlowScenarioActivitiesChangedClientMessage(Guid scenarioId, Guid[] added, Guid[] removed)
        {
            ScenarioId = scenarioId;
            ActivitiesToAdd = added;
            ActivitiesToRemove = removed;
        }

        public Guid ScenarioId { get; }
        public Guid[] ActivitiesToRemove { get; }
        public Guid[] ActivitiesToAdd { get; }
    }
}
