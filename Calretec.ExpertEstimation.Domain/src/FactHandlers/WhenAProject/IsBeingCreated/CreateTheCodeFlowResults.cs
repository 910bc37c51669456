/*
 * Sets up the code flow results aggregate while a project is being created. Handle passes the
 * ProjectBeingCreated fact's ProjectId to Create. Create constructs a CodeFlowResults for that
 * project and adds it through the repository along with the handler's unit of work.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using System;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    /// <summary>
    /// The type in the attribute matches the CodeFlowResults that Create constructs.
    /// </summary>
    [AggregateCreator(typeof(CodeFlowResults))]
    public class CreateTheCodeFlowResults : EventHandlerBase,
       ICreateAnAggregate,
       IHandle<ProjectBeingCreated>
    {
        private readonly ICodeFlowResultsRepository _codeFlowResultsRepository;

        public CreateTheCodeFlowResults(IUnitOfWork unitOfWork, ICodeFlowResultsRepository codeFlowResultsRepository) :
            base(unitOfWork)
        {
            _codeFlowResultsRepository = codeFlowResultsRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        /// <summary>
        /// A new aggregate is added on every call, with no lookup for one that already exists for
        /// the id.
        /// </summary>
        public void Create(Guid projectId)
        {
            _codeFlowResultsRepository.Add(new CodeFlowResults(projectId), UnitOfWork);
        }
    }
}
