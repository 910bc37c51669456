/*
 * Fact for an activity predecessors change that adds nothing to the project, scenario and activity
 * that ActivityRelatedFact holds.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Activities
{
   public class ActivityPredecessorsChanged : ActivityRelatedFact
   {
      public ActivityPredecessorsChanged (Guid projectId, Guid scenarioId,IActivity activity) : base (projectId, scenarioId, activity) { }
   }
}
