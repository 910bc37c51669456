/*
 * Reports deleted project folders as a sequence together with a NewParentId value; both are set
 * once in the constructor and exposed read-only.
 */
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectFolderDeleted : IFact
    {
        public ProjectFolderDeleted(IEnumerable<IProjectFolder> foldersDeleted, Guid newParentId)
        {
            FoldersDeleted = foldersDeleted;
            NewParentId = newParentId;
        }

        public IEnumerable<IProjectFolder> FoldersDeleted { get; }

        public Guid NewParentId { get; }
    }
}
