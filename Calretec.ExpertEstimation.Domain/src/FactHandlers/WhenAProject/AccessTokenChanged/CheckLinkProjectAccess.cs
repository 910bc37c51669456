using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.Check.LinkedProjectAccess;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.AccessTokenChanged
{
    /// <summary>
    /// Handles ProjectAccessTokenChanged by rechecking access for every project that links to the
    /// changed project.
    /// </summary>
    public class CheckLinkProjectAccess : EventHandlerBase, IHandle<ProjectAccessTokenChanged>
    {
        private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;
        private readonly ILinkProjectAccessCheckerDomainService _checkerDomainService;

        /// <summary>
        /// The project schedule query finds the linking projects and the domain service rechecks the access of
        /// each one.
        /// </summary>
        public CheckLinkProjectAccess(IUnitOfWork unitOfWork, IProjectScheduleQueryDomainService projectScheduleQueryDomainService, ILinkProjectAccessCheckerDomainService checkerDomainService) : base(unitOfWork)
        {
            _projectScheduleQueryDomainService = projectScheduleQueryDomainService;
            _checkerDomainService = checkerDomainService;
        }

        /// <summary>
        /// Does nothing when no project links to this one; each linking project is checked
        /// separately, in the order the query returns them.
        /// </summary>
        public void Handle(ProjectAccessTokenChanged fact)
        {
            // find all projects that link to this one
            // for each project check the access

            foreach (var projectThatHasALinkToThisOne in _projectScheduleQueryDomainService.GetProjectsThatLinkToAProject(fact.ProjectId))
            {
                _checkerDomainService.CheckAccessToLinkedProjects(projectThatHasALinkToThisOne);
            }

        }
    }
}
