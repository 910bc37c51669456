/*
 * Handles ProjectBeingCreated by adding a CodeSets aggregate for the project's id to the code set
 * repository within the unit of work; Handle just forwards the id to the public Create.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(CodeSets))]
    public class CreateTheCodeSets : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly ICodeSetRepository _codeSetRepository;

        public CreateTheCodeSets(IUnitOfWork unitOfWork, ICodeSetRepository codeSetRepository) : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // Nothing checks for an existing CodeSets for this id, so repeated calls add another
            // each time.
            _codeSetRepository.Add(new CodeSets(projectId), UnitOfWork);
        }
    }
}
