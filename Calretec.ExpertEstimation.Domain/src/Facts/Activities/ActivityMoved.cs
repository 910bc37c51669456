/*
 * Activity fact for a move that adds an integer Offset. Unlike the base Activity, the Offset can
 * be reassigned after construction.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Activities
{
    public class ActivityMoved : ActivityRelatedFact
    {
        public ActivityMoved(Guid projectId, Guid scenarioId, IActivity activity, int offset) : base(projectId, scenarioId, activity)
        {
            Offset = offset;
        }

        public int Offset { get; set; }
    }
}
