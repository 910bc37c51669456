/*
 * Reports an updated project folder, exposing the folder through a read-only property set at
 * construction.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectFolderUpdated : IFact
    {
        public IProjectFolder Folder { get; }

        public ProjectFolderUpdated(IProjectFolder folder)
        {
            Folder = folder;
        }
    }
}
