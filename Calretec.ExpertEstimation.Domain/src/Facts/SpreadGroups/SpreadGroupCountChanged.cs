/*
 * Project fact that holds a spread group count as an int. The constructor does not check its
 * range.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SpreadGroups
{
    public class SpreadGroupCountChanged : ProjectRelatedFact
    {
        public SpreadGroupCountChanged(Guid projectId, int count) : base(projectId)
        {
            Count = count;
        }

        public int Count { get; set; }
    }
}
