/*
 * Adds a subcontractor comparison calculation results aggregate for each newly created project.
 * The ProjectCreated fact reaches Create through Handle with just the project id. Create builds
 * the aggregate and adds it to its repository with the handler's unit of work.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    [AggregateCreator(typeof(SubcontractorComparisonCalculationResults))]
    public class CreateTheSubcontractComparisonCalculationResults : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectCreated>
    {
        private readonly ISubcontractorComparisonCalculationResultsRepository _subcontractorComparisonCalculationResultsRepository;

        public CreateTheSubcontractComparisonCalculationResults(IUnitOfWork unitOfWork, ISubcontractorComparisonCalculationResultsRepository subcontractorComparisonCalculationResultsRepository) : base(unitOfWork)
        {
            _subcontractorComparisonCalculationResultsRepository = subcontractorComparisonCalculationResultsRepository;
        }


        /// <summary>
        /// Public through ICreateAnAggregate, so code holding only a project id can create this
        /// aggregate without a ProjectCreated fact.
        /// </summary>
        public void Create(Guid projectId)
        {
            _subcontractorComparisonCalculationResultsRepository.Add(new SubcontractorComparisonCalculationResults(projectId), UnitOfWork);
        }

        public void Handle(ProjectCreated fact)
        {
            Create(fact.Project.Id);
        }
    }
}
