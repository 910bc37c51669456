/*
 * Announces that a project's archived flag changed and gives the new flag; both properties stay
 * publicly settable after construction.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class IsArchivedChanged : IFact
    {
        public IsArchivedChanged(Guid projectId, bool isArchived)
        {
            ProjectId = projectId;
            IsArchived = isArchived;
        }

        public Guid ProjectId { get; set; }
        public bool IsArchived { get; set; }
    }
}
