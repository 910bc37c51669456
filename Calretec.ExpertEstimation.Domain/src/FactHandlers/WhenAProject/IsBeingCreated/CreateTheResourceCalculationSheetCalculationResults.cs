/*
 * Creates the ResourceCalculationSheetCalculationResults aggregate for a project being created:
 * Handle forwards the ProjectBeingCreated fact's ProjectId to Create, which adds a new aggregate
 * through the calculation results repository and the inherited UnitOfWork.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ResourceCalculationSheetCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(ResourceCalculationSheetCalculationResults))]
    public class CreateTheResourceCalculationSheetCalculationResults : EventHandlerBase, ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        /// <summary>
        /// The field name is shorter than its type; it holds the repository for
        /// ResourceCalculationSheetCalculationResults and nothing else.
        /// </summary>
        private readonly IResourceCalculationSheetCalculationResultsRepository _calculationResultsRepository;

        public CreateTheResourceCalculationSheetCalculationResults(
            IUnitOfWork unitOfWork,
            IResourceCalculationSheetCalculationResultsRepository calculationResultsRepository
        ) : base(unitOfWork)
        {
            _calculationResultsRepository = calculationResultsRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // No existing aggregate is loaded, so each call adds a new one for the given id, and
            // the repository decides what happens to a duplicate.
            _calculationResultsRepository.Add(new ResourceCalculationSheetCalculationResults(projectId), UnitOfWork);
        }
    }
}
