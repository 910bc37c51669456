/*
 * Gives a new project its ResourceCalculationTemplates aggregate: the ProjectBeingCreated fact's
 * ProjectId flows from Handle into Create, which builds the aggregate and adds it through the
 * templates repository.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(ResourceCalculationTemplates))]
    public class CreateTheResourceCalculationTemplates : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        private readonly IResourceCalculationTemplatesRepository _resourceCalculationTemplatesRepository;

        /// <summary>
        /// Hands the unit of work to EventHandlerBase and stores the repository; Create uses both
        /// later.
        /// </summary>
        public CreateTheResourceCalculationTemplates(
            IUnitOfWork unitOfWork,
            IResourceCalculationTemplatesRepository resourceCalculationTemplatesRepository
        ) : base(unitOfWork)
        {
            _resourceCalculationTemplatesRepository = resourceCalculationTemplatesRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // The aggregate is constructed from the project id only, so the templates start in
            // whatever state that constructor sets up.
            _resourceCalculationTemplatesRepository.Add(new ResourceCalculationTemplates(projectId), UnitOfWork);
        }
    }
}
