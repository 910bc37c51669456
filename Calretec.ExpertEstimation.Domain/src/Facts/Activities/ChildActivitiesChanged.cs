/*
 * Fact for a change in a parent's child activities within a scenario. It holds the parent and the
 * arrays of activities added and removed, all fixed at construction.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Activities
{
    public class ChildActivitiesChanged : ProjectRelatedFact
    {
        public ChildActivitiesChanged(Guid projectId,Guid scenarioId, IHaveActivities activity,
            Activity[] added, 
            Activity[] removed) : base(projectId)
        {
            ScenarioId = scenarioId;
            Activity = activity;
            // A null list becomes an empty array, so handlers can loop over Added and Removed
            // without checking for null. Passing null for removed gives Removed.Length 0.
            Added = added??new Activity[0];
            Removed = removed??new Activity[0];
        }

        public Guid ScenarioId { get; private set; }
        public IHaveActivities Activity { get; private set; }
        public Activity[] Added { get; private set; }
        public Activity[] Removed { get; private set; }
    }
}
