/*
 * Creates the SubcontractorComparisonCalculationResults aggregate for a project at creation time;
 * Create, declared first, builds it from a project id and adds it through the repository, and
 * Handle supplies that id from the ProjectBeingCreated fact.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    /// <summary>
    /// The aggregate type named here is the one Create instantiates, spelled Subcontractor, while
    /// the class name uses Subcontract.
    /// </summary>
    [AggregateCreator(typeof(SubcontractorComparisonCalculationResults))]
    public class CreateTheSubcontractComparisonCalculationResults : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        private readonly ISubcontractorComparisonCalculationResultsRepository
            _subcontractorComparisonCalculationResultsRepository;

        public CreateTheSubcontractComparisonCalculationResults(
            IUnitOfWork unitOfWork,
            ISubcontractorComparisonCalculationResultsRepository subcontractorComparisonCalculationResultsRepository
        ) : base(unitOfWork)
        {
            _subcontractorComparisonCalculationResultsRepository = subcontractorComparisonCalculationResultsRepository;
        }

        public void Create(Guid projectId)
        {
            // Passes the inherited UnitOfWork along with the new aggregate; it does not check for
            // existing results for the project.
            _subcontractorComparisonCalculationResultsRepository.Add(new SubcontractorComparisonCalculationResults(projectId), UnitOfWork);
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }
    }
}
