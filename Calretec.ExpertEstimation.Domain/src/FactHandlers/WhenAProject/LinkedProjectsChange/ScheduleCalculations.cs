/*
 * Reacts to a change in a project's links by asking the project management service to calculate
 * that project's linked projects. It passes only the fact's ProjectId.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.LinkedProjectsChange
{
    public class ScheduleCalculations : EventHandlerBase, IHandle<LinkedProjectsChanged>
    {
        private readonly IProjectManagementDomainService _projectManagementDomainService;

        public ScheduleCalculations(IUnitOfWork unitOfWork, 
            IProjectManagementDomainService projectManagementDomainService) : base(unitOfWork)
        {
            _projectManagementDomainService = projectManagementDomainService;
        }

        public void Handle(LinkedProjectsChanged fact)
        {
            // How the linked projects are found and calculated is left entirely to the domain
            // service.
            _projectManagementDomainService.CalculateLinkedProjects(fact.ProjectId);
        }
    }
}
