/*
 * Activity fact for a quantity change on a single date. The date is fixed at construction because
 * Date has a private setter.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Activities
{
    public class ActivityQuantityChanged : ActivityRelatedFact
    {
        public ActivityQuantityChanged(Guid projectId, Guid scenarioId,IActivity activity, DateTime date) : base(projectId, scenarioId, activity)
        {
            Date = date;
        }
        public DateTime Date { get; private set; }
    }
}
