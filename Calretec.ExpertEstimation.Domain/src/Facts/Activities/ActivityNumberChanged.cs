/*
 * Fact for an activity number change that adds nothing to the project, scenario and activity that
 * ActivityRelatedFact holds.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Activities
{
   public class ActivityNumberChanged : ActivityRelatedFact
   {
      public ActivityNumberChanged (Guid projectId, Guid scenarioId,IActivity activity) : base (projectId, scenarioId, activity) { }
   }
}
