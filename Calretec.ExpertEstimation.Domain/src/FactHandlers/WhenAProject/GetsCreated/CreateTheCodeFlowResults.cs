/*
 * Builds a code flow results aggregate from a newly created project's id. It hands the aggregate
 * to the code flow results repository together with this handler's unit of work.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CodeFlowResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    [AggregateCreator(typeof(CodeFlowResults))]
    public class CreateTheCodeFlowResults : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectCreated>
    {
        private readonly ICodeFlowResultsRepository _codeFlowResultsRepository;

        public CreateTheCodeFlowResults(IUnitOfWork unitOfWork, ICodeFlowResultsRepository codeFlowResultsRepository) : base(unitOfWork)
        {
            _codeFlowResultsRepository = codeFlowResultsRepository;
        }

        public void Handle(ProjectCreated fact)
        {
            Create(fact.Project.Id);
        }

        public void Create(Guid projectId)
        {
            // The unit of work goes into Add along with the aggregate, which ties the add to the
            // unit of work this handler was built with.
            _codeFlowResultsRepository.Add(new CodeFlowResults(projectId), UnitOfWork);
        }
    }
}
