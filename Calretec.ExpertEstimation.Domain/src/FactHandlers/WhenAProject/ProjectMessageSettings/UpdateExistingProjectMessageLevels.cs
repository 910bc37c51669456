/*
 * Applies changed project message level definitions to a project's existing messages. Handle
 * indexes the fact's updated levels by name and passes that dictionary, with the project id, to
 * the project message management service.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project.ProjectMessages;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.ProjectMessageSettings
{
    public class UpdateExistingProjectMessageLevels : EventHandlerBase,
        IHandle<ProjectPropertiesProjectMessageDefinedLevelsChanged>
    {
        private readonly IProjectMessageManagementDomainService _projectMessageManagementDomainService;
        public UpdateExistingProjectMessageLevels(IUnitOfWork unitOfWork, 
            IProjectMessageManagementDomainService projectMessageManagementDomainService) : base(unitOfWork)
        {
            _projectMessageManagementDomainService = projectMessageManagementDomainService;
        }

        public void Handle(ProjectPropertiesProjectMessageDefinedLevelsChanged fact)
        {
            // The key is each level's Name. With levels named A and B, the service gets {A:
            // levelA, B: levelB}. ToDictionary throws if two levels share a name or a name is
            // null.
            _projectMessageManagementDomainService.UpdateProjectMessageLevels(fact.ProjectId,
                fact.UpdatedDefinedLevels.ToDictionary(i => i.Name, i => i));
        }
    }
}
