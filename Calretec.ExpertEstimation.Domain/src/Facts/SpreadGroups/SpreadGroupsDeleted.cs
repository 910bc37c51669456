/*
 * Project fact that carries the array of spread groups that were deleted. The array may be null or
 * empty, since the constructor does not check it.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.SpreadGroups
{
    public class SpreadGroupsDeleted : ProjectRelatedFact
    {
        public SpreadGroupsDeleted(Guid projectId, ISpreadGroup[] spreadGroups) : base(projectId)
        {
            this.SpreadGroups = spreadGroups;
        }

        public ISpreadGroup[] SpreadGroups { get; set; }
    }
}
