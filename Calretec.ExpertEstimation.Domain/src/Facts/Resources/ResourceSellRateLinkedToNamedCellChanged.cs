/*
 * Carries a base resource whose sell-rate link to a named cell changed; it keeps no previous link
 * value.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourceSellRateLinkedToNamedCellChanged : ProjectRelatedFact
    {
        public IBaseResource Resource { get; set; }

        public ResourceSellRateLinkedToNamedCellChanged(Guid projectId, IBaseResource resource) : base(projectId)
        {
            Resource = resource;
        }
    }
}
