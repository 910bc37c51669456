/*
 * Describes a change to a project's set of linked projects as two id arrays, one for those added
 * and one for those removed; both arrays are stored as passed, not copied.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class LinkedProjectsChanged : IFact
    {
        public LinkedProjectsChanged(Guid projectId, Guid[] added, Guid[] removed)
        {
            ProjectId = projectId;
            Added = added;
            Removed = removed;
        }

        public Guid ProjectId { get; set; }
        public Guid[] Added { get; set; }
        public Guid[] Removed { get; set; }
    }
}
