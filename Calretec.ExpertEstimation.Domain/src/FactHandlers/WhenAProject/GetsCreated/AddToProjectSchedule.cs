/*
 * Handles ProjectCreated by passing the created project to the import project schedule domain
 * service's AddProject. The handler holds no state apart from that service and the unit of work
 * given to its base.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.ImportExport;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    public class AddToProjectSchedule : EventHandlerBase, IHandle<ProjectCreated>
    {
        private readonly IImportProjectScheduleDomainService _importProjectScheduleDomainService;

        public AddToProjectSchedule(IUnitOfWork unitOfWork, IImportProjectScheduleDomainService importProjectScheduleDomainService) : base(unitOfWork)
        {
            _importProjectScheduleDomainService = importProjectScheduleDomainService;
        }

        public void Handle(ProjectCreated fact)
        {
            // The whole project entity from the fact is passed, not just its id.
            _importProjectScheduleDomainService.AddProject(fact.Project);
        }
    }
}
