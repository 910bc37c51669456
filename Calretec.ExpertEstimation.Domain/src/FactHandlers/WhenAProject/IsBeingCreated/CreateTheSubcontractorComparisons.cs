/*
 * Creates the SubcontractorComparisons aggregate for a project being created: Handle receives the
 * ProjectBeingCreated fact and forwards its ProjectId to Create, which adds the new aggregate
 * through the subcontractor comparison repository with the UnitOfWork from EventHandlerBase.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.SubcontractorComparisonsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(SubcontractorComparisons))]
    public class CreateTheSubcontractorComparisons : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        private readonly ISubcontractorComparisonRepository _subcontractorComparisonRepository;
        
        public CreateTheSubcontractorComparisons(
            IUnitOfWork unitOfWork,
            ISubcontractorComparisonRepository subcontractorComparisonRepository
        ) : base(unitOfWork)
        {
            _subcontractorComparisonRepository = subcontractorComparisonRepository;
        }

        public void Create(Guid projectId)
        {
            _subcontractorComparisonRepository.Add(new SubcontractorComparisons(projectId), UnitOfWork);
        }

        /// <summary>
        /// Reads only ProjectId from the fact; the rest of the work is done in Create, which
        /// callers can also reach directly through ICreateAnAggregate.
        /// </summary>
        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }
    }
}
