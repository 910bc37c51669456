/*
 * On project creation, builds a SubcontractorComparisons aggregate from the project id. It adds
 * the aggregate through the subcontractor comparison repository, using the unit of work inherited
 * from EventHandlerBase.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    /// <summary>
    /// This aggregate is separate from the subcontractor comparison calculation results, which
    /// another creator builds on the same ProjectCreated fact.
    /// </summary>
    [AggregateCreator(typeof(SubcontractorComparisons))]
    public class CreateTheSubcontractorComparisons : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectCreated>
    {
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;

        public CreateTheSubcontractorComparisons(IUnitOfWork unitOfWork, ISubcontractorComparisonRepository subcontractorComparisonRepository) : base(unitOfWork)
        {
            _subcontractorComparisonRepository = subcontractorComparisonRepository;
        }


        public void Create(Guid projectId)
        {
            _subcontractorComparisonRepository.Add(new SubcontractorComparisons(projectId), UnitOfWork);
        }

        public void Handle(ProjectCreated fact)
        {
            Create(fact.Project.Id);
        }
    }
}
