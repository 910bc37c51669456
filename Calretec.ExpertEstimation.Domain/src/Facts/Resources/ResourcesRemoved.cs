/*
 * Reports resources removed from a project; the protected setter lets only derived facts reassign
 * the array.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourcesRemoved : ProjectRelatedFact
    {
        public ResourcesRemoved(Guid projectId, IResource[] resources) : base(projectId)
        {
            Resources = resources;
        }

        public IResource[] Resources { get; protected set; }
    }
}
