/*
 * Reacts to a change in a linked project's details by asking the access checker service to check
 * access to linked projects. It passes the id of the project carried on the fact and does no work
 * of its own.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Check.LinkedProjectAccess;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.LinkedProjectDetailsChange
{
    public class CheckLinkProjectAccess : EventHandlerBase, IHandle<LinkedProjectDetailsChanged>
    {
        private readonly ILinkProjectAccessCheckerDomainService _checkerDomainService;

        public CheckLinkProjectAccess(IUnitOfWork unitOfWork, ILinkProjectAccessCheckerDomainService checkerDomainService) :
            base(unitOfWork)
        {
            _checkerDomainService = checkerDomainService;
        }

        public void Handle(LinkedProjectDetailsChanged fact)
        {
            // The id comes from the Project object on this fact, while the LinkedProjectsChanged
            // handler of the same name reads a ProjectId property.
            _checkerDomainService.CheckAccessToLinkedProjects(fact.Project.Id);
        }
    }
}
