/*
 * Announces a newly created project folder, carrying the folder entity itself in a settable
 * property.
 */
namespace Calretec.ExpertEstimation.Domain.Facts.Project
{
    public class ProjectFolderCreated : IFact
    {
        public ProjectFolderCreated(Domain.Entities.ProjectFoldersAggregate.ProjectFolder folder)
        {
            Folder = folder;
        }

        public Domain.Entities.ProjectFoldersAggregate.ProjectFolder Folder { get; set; }
    }
}
