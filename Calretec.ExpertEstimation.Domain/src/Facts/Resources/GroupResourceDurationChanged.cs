/*
 * Carries a group resource whose duration changed; it stores no previous duration, only the
 * resource reference.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class GroupResourceDurationChanged : ProjectRelatedFact
    {
        public GroupResourceDurationChanged(Guid projectId, IGroupResource resource) : base(projectId)
        {
            Resource = resource;
        }

        public IGroupResource Resource { get; set; }
    }
}
