/*
 * Reports resources created in a project, with a nullable lock scope id that the constructor
 * requires, even when it is null.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Resources
{
    public class ResourcesCreated : ProjectRelatedFact
    {
        public ResourcesCreated(Guid projectId, IResource[] resources, Guid? lockScope) : base(projectId)
        {
            Resources = resources;
            LockScope = lockScope;
        }

        /// <summary>
        /// Only derived facts can reassign the array, and LockScope is get-only, so it is fixed at
        /// construction.
        /// </summary>
        public IResource[] Resources { get; protected set; }
        public Guid? LockScope { get; }
    }
}
