/*
 * Reports a change in a project's protection, carrying whether it is protected and whether
 * read-only access is allowed, both fixed at construction.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectProtectionChanged : ProjectRelatedFact
    {
        public ProjectProtectionChanged(Guid projectId, bool isProtected, bool allowReadOnlyAccess) : base(projectId)
        {
            IsProtected = isProtected;
            AllowReadOnlyAccess = allowReadOnlyAccess;
        }

        public bool IsProtected { get; }
        public bool AllowReadOnlyAccess { get; }
    }
}
