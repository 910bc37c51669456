/*
 * Activity fact for quantity changes on several dates. The caller's array is held by reference,
 * and the property can be reassigned.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Activities
{
    public class ActivityQuantitiesChanged : ActivityRelatedFact
    {
        public ActivityQuantitiesChanged(Guid projectId, Guid scenarioId, IActivity activity, DateTime[] dates) : base(projectId, scenarioId, activity)
        {
            Dates = dates;
        }
        public DateTime[] Dates { get; set; }
    }
}
