/*
 * Reacts to a ProjectBeingCreated fact by adding a new CodeSetAllocationsResult, built from the
 * fact's project id, to its repository under the handler's unit of work. Handle only passes the id
 * on to Create. Create is public, so the same aggregate can also be made from a bare project id
 * without a fact.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAllocationAggregate;
using Calretec.ExpertEstimation.Domain.Entities.CostEstimateAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(CodeSetAllocationsResult))]
    public class CreateTheCodeSetAllocationsResults : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly ICodeSetAllocationsRepository _codeSetAllocationsRepository;

        public CreateTheCodeSetAllocationsResults(IUnitOfWork unitOfWork,
            ICodeSetAllocationsRepository codeSetAllocationsRepository) : base(unitOfWork)
        {
            _codeSetAllocationsRepository = codeSetAllocationsRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // No existence check is made, so each call adds a further aggregate for the id.
            _codeSetAllocationsRepository.Add(new CodeSetAllocationsResult(projectId), UnitOfWork);
        }
    }
}
