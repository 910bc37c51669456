/*
 * Sets up the cash flow resource usage results aggregate for a project that is being created. The
 * ProjectBeingCreated fact reaches Handle, which passes only its ProjectId on to Create. Create
 * builds an empty CashFlowResourceUsageResults for that id and adds it through the repository
 * under the handler's unit of work.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using System;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    /// <summary>
    /// The attribute's type argument matches the aggregate that Create constructs.
    /// </summary>
    [AggregateCreator(typeof(CashFlowResourceUsageResults))]
    public class CreateCashFlowResourceUsageResult : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly ICashFlowResourceUsageRepository _cashFlowResourceUsageRepository;
        public CreateCashFlowResourceUsageResult(IUnitOfWork unitOfWork, ICashFlowResourceUsageRepository cashFlowResourceUsageRepository) :
            base(unitOfWork)
        {
            _cashFlowResourceUsageRepository = cashFlowResourceUsageRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        /// <summary>
        /// Nothing here looks up existing results for the project, so calling this twice with the
        /// same id makes two Add calls.
        /// </summary>
        public void Create(Guid projectId)
        {
            _cashFlowResourceUsageRepository.Add(new CashFlowResourceUsageResults(projectId), UnitOfWork);
        }
    }
}
