/*
 * Carries a group resource after its cost estimate was updated; unlike the base-quantity fact, it
 * keeps no previous value.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class GroupResourceCostEstimateUpdated : ProjectRelatedFact
    {
        public GroupResourceCostEstimateUpdated(Guid projectId, IGroupResource groupResource) : base(projectId)
        {
            GroupResource = groupResource;
        }

        public IGroupResource GroupResource { get; set; }
    }
}
