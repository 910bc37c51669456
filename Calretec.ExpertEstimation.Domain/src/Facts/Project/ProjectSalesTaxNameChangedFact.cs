/*
 * Reports a new sales tax name for a project, carrying only the new name and not the old one.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectSalesTaxNameChangedFact : ProjectRelatedFact
    {
        public ProjectSalesTaxNameChangedFact(Guid projectId, string newName) : base(projectId)
        {
            NewName = newName;
        }

        public string NewName { get; private set; }
    }
}
