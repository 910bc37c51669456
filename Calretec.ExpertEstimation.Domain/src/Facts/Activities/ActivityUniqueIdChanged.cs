/*
 * Fact for an activity unique id change that adds nothing to the project, scenario and activity
 * that ActivityRelatedFact holds.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Activities
{
   public class ActivityUniqueIdChanged : ActivityRelatedFact
   {
      public ActivityUniqueIdChanged (Guid projectId, Guid scenarioId,IActivity activity) : base (projectId, scenarioId, activity) { }
   }
}
