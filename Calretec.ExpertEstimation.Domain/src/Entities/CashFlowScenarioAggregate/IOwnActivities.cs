/*
 * Extends IHaveActivities with adding and removing activities, one at a time or as an array; every
 * call names the project and scenario involved.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;

namespace Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate
{
    public interface IOwnActivities : IHaveActivities
    {
        void AddActivity(Guid projectId, Guid scenarioId, Activity activity);
        void AddActivities(Guid projectId, Guid scenarioId, Activity[] activities);
        void RemoveActivity(Guid projectId, Guid scenarioId, Activity activity);
        void RemoveActivities(Guid projectId, Guid scenarioId, Activity[] activities);
    }
}
