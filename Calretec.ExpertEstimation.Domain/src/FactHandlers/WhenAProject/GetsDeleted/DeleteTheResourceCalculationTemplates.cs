/*
 * Removes the resource calculation templates held for a deleted project, calling the templates
 * repository's Delete with the ProjectDeleted fact's ProjectId and the unit of work from
 * EventHandlerBase.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheResourceCalculationTemplates : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        /// <summary>
        /// Templates repository injected through the constructor and used only by Handle.
        /// </summary>
        private readonly IResourceCalculationTemplatesRepository _resourceCalculationTemplatesRepository;

        public DeleteTheResourceCalculationTemplates(IUnitOfWork unitOfWork, IResourceCalculationTemplatesRepository resourceCalculationTemplatesRepository)
            : base(unitOfWork)
        {
            _resourceCalculationTemplatesRepository = resourceCalculationTemplatesRepository;
        }

        public void Handle(ProjectDeleted fact) => _resourceCalculationTemplatesRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
