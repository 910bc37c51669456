/*
 * Project fact with only the project id. It marks a change to spread group allocations.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SpreadGroups
{
    public class SpreadGroupAllocationsChanged : ProjectRelatedFact
    {
        public SpreadGroupAllocationsChanged(Guid projectId) : base(projectId)
        {
        }
    }
}
