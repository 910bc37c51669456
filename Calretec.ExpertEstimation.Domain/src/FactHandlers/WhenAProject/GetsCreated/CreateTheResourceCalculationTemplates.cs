/*
 * When a project is created, adds a resource calculation templates aggregate for it. The aggregate
 * goes through the templates repository with this handler's unit of work.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationTemplatesAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    /// <summary>
    /// The attribute declares ResourceCalculationTemplates as the aggregate type produced, which is
    /// the same type Create instantiates.
    /// </summary>
    [AggregateCreator(typeof(ResourceCalculationTemplates))]
    public class CreateTheResourceCalculationTemplates : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectCreated>
    {
        private readonly IResourceCalculationTemplatesRepository _resourceCalculationTemplatesRepository;

        public CreateTheResourceCalculationTemplates(IUnitOfWork unitOfWork, IResourceCalculationTemplatesRepository resourceCalculationTemplatesRepository) : base(unitOfWork)
        {
            _resourceCalculationTemplatesRepository = resourceCalculationTemplatesRepository;
        }

        public void Handle(ProjectCreated fact)
        {
            Create(fact.Project.Id);
        }

        public void Create(Guid projectId)
        {
            // Constructed from the id alone, so any starting content comes from the
            // ResourceCalculationTemplates constructor, not from this handler.
            _resourceCalculationTemplatesRepository.Add(new ResourceCalculationTemplates(projectId), UnitOfWork);
        }
    }
}
