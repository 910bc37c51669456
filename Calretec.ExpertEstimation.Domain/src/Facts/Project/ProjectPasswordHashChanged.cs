/*
 * Carries the project id, handed to ProjectRelatedFact, and only a flag saying whether a password
 * is set; no hash value is included.
 */
using System;
using Autofac;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectPasswordHashChanged : ProjectRelatedFact
    {
        public ProjectPasswordHashChanged(Guid projectId, bool hasPassword)
            : base(projectId)
        {
            HasPassword = hasPassword;
        }

        public bool HasPassword { get; set; }
    }
}
