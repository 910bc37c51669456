/*
 * Carries a group resource whose duration type changed; it stores no previous type, only the
 * resource reference.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class GroupResourceDurationTypeChanged : ProjectRelatedFact
    {
        public GroupResourceDurationTypeChanged(Guid projectId, IGroupResource resource) : base(projectId)
        {
            Resource = resource;
        }

        public IGroupResource Resource { get; set; }
    }
}
