/*
 * Reports a change to a project's lock state, with the new state held in a property that stays
 * settable.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectLockedChanged : ProjectRelatedFact
    {
        public ProjectLockedChanged(Guid projectId, bool isLocked) : base(projectId)
        {
            IsLocked = isLocked;
        }

        public bool IsLocked { get; set; }
    }
}
