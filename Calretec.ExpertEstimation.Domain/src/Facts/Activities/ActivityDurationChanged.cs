/*
 * Fact for an activity duration change that adds nothing to the project, scenario and activity
 * that ActivityRelatedFact holds.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Activities
{
   public class ActivityDurationChanged : ActivityRelatedFact
   {
      public ActivityDurationChanged (Guid projectId, Guid scenarioId,IActivity activity) : base (projectId, scenarioId, activity) { }
   }
}
