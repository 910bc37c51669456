/*
 * Reacts to a change in a project's set of links by asking the access checker service to check
 * that project's access to its linked projects. It passes the fact's ProjectId straight through.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Check.LinkedProjectAccess;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.LinkedProjectsChange
{
    public class CheckLinkProjectAccess : EventHandlerBase, IHandle<LinkedProjectsChanged>
    {
        private readonly ILinkProjectAccessCheckerDomainService _checkerDomainService;

        public CheckLinkProjectAccess(IUnitOfWork unitOfWork, ILinkProjectAccessCheckerDomainService checkerDomainService) :
            base(unitOfWork)
        {
            _checkerDomainService = checkerDomainService;
        }

        public void Handle(LinkedProjectsChanged fact)
        {
            // All checking is left to the domain service; this handler only picks the project id
            // off the fact.
            _checkerDomainService.CheckAccessToLinkedProjects(fact.ProjectId);
        }
    }
}
