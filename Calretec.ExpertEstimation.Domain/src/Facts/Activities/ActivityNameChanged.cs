/*
 * Fact for an activity name change that adds nothing to the project, scenario and activity that
 * ActivityRelatedFact holds.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Activities
{
   public class ActivityNameChanged : ActivityRelatedFact
   {
      public ActivityNameChanged (Guid projectId, Guid scenarioId,IActivity activity) : base (projectId, scenarioId, activity) { }
   }
}
