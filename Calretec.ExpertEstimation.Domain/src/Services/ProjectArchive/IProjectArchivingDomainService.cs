/*
 * Archives projects in bulk, either all of them by force, only inactive ones, or through
 * ArchiveProjects. It can also rehydrate a single archived project on request.
 */
using Calretec.ExpertEstimation.WebServices.ProjectManagement;

namespace Calretec.ExpertEstimation.Domain.Services.ProjectArchive
{
    public interface IProjectArchivingDomainService
    {
        /// <summary>
        /// Archives all projects, regardless of status
        /// </summary>
        string ForceArchiveAllProjects();
        string ForceArchiveInactiveProjects();
        void ArchiveProjects();

        RehydrateArchivedProjectResponse RehydrateProject(RehydrateArchivedProjectRequest request);
    }
}
