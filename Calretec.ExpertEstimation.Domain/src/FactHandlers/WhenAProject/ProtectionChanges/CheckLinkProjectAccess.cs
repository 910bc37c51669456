/*
 * When a project's protection changes, finds every project that links to it and runs the
 * linked-project access check on each of them. The schedule query and the access checker are
 * injected and held in the two fields. The unit of work is passed to the base class, and this
 * handler does not use it itself.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Check.LinkedProjectAccess;
using Calretec.ExpertEstimation.Domain.Services.Query;


namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.ProtectionChanges
{
    public class CheckLinkProjectAccess : EventHandlerBase, IHandle<ProjectProtectionChanged>
    {
        private readonly IProjectScheduleQueryDomainService _projectScheduleQueryDomainService;
        private readonly ILinkProjectAccessCheckerDomainService _checkerDomainService;

        public CheckLinkProjectAccess(IUnitOfWork unitOfWork, IProjectScheduleQueryDomainService projectScheduleQueryDomainService,
            ILinkProjectAccessCheckerDomainService checkerDomainService)
            : base(unitOfWork)
        {
            _projectScheduleQueryDomainService = projectScheduleQueryDomainService;
            _checkerDomainService = checkerDomainService;
        }

        public void Handle(ProjectProtectionChanged fact)
        {
            // Looks up, by the changed project's id, the projects whose links point at it. If none
            // do, the loop below does nothing.
            var projects = _projectScheduleQueryDomainService.GetProjectsThatLinkToAProject(fact.ProjectId);
            foreach(var p in projects)
            {
                // Each linking project goes to the checker one at a time, in the order the query
                // returns them.
                _checkerDomainService.CheckAccessToLinkedProjects(p);
            }
        }
    }
}
