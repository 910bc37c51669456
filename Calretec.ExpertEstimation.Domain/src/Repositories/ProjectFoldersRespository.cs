/*
 * Repository for the ProjectFolders aggregate, built on Repository with an ISession and looked up
 * by ProjectFolders.KnownId.
 */
using Calretec.ExpertEstimation.Common;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.ProjectFoldersAggregate;
using SmartAssembly.Attributes;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class ProjectFoldersRespository : Repository<ProjectFolders>, IProjectFoldersRepository
    {
        [DoNotObfuscate]
        public ProjectFoldersRespository(ISession session) : base(session)
        {
        }

        /// <summary>
        /// Never returns null: when Get finds nothing under KnownId, a new ProjectFolders is
        /// created, passed to Add and then returned.
        /// </summary>
        public ProjectFolders GetFolders()
        {
            var result = Get(ProjectFolders.KnownId);
            if (result != null) return result;

            result = new ProjectFolders();
            Add(result);

            return result;
        }
    }
}
