/*
 * Adds a resource calculation sheet calculation results aggregate for every newly created project.
 * The aggregate is built from the project id and added through the repository along with the unit
 * of work shared through EventHandlerBase.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    [AggregateCreator(typeof(ResourceCalculationSheetCalculationResults))]
    public class CreateTheResourceCalculationSheetCalculationResults : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectCreated>
    {
        /// <summary>
        /// Holds the resource calculation sheet results repository, and only Create uses it.
        /// </summary>
        private readonly IResourceCalculationSheetCalculationResultsRepository _calculationResultsRepository;

        public CreateTheResourceCalculationSheetCalculationResults(IUnitOfWork unitOfWork, IResourceCalculationSheetCalculationResultsRepository calculationResultsRepository) : base(unitOfWork)
        {
            _calculationResultsRepository = calculationResultsRepository;
        }

        public void Handle(ProjectCreated fact)
        {
            // Handle contributes nothing but the id taken from the created project.
            Create(fact.Project.Id);
        }

        public void Create(Guid projectId)
        {
            _calculationResultsRepository.Add(new ResourceCalculationSheetCalculationResults(projectId), UnitOfWork);
        }
    }
}
