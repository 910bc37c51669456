/*
 * Base for activity facts that adds a cash-flow scenario id and an activity to the project id. Its
 * constructor is protected, so only subclasses can create one. ScenarioId stays publicly settable,
 * while Activity does not.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Activities
{
    public class ActivityRelatedFact : ProjectRelatedFact
    {
        protected ActivityRelatedFact(Guid projectId, Guid scenarioId, IActivity activity) : base(projectId)
        {
            ScenarioId = scenarioId;
            Activity = activity;
        }

        public Guid ScenarioId { get; set; }
        public IActivity Activity { get; private set; }
    }
}
