/*
 * Gives every newly created project its own cash flow resource usage results aggregate. The
 * aggregate is built from nothing but the project id and added through the repository together
 * with the unit of work this handler was constructed with.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowResourceUsageAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    /// <summary>
    /// The attribute names the aggregate type this creator produces, and it matches the type Create
    /// constructs.
    /// </summary>
    [AggregateCreator(typeof(CashFlowResourceUsageResults))]
    public class CreateCashFlowResourceUsageResult : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectCreated>
    {
        private readonly ICashFlowResourceUsageRepository _cashFlowResourceUsageRepository;

        public CreateCashFlowResourceUsageResult(IUnitOfWork unitOfWork, ICashFlowResourceUsageRepository cashFlowResourceUsageRepository) : base(unitOfWork)
        {
            _cashFlowResourceUsageRepository = cashFlowResourceUsageRepository;
        }

        public void Handle(ProjectCreated fact)
        {
            // Handle unwraps the fact to its project id, so the same Create path serves both the
            // fact and direct ICreateAnAggregate calls.
            Create(fact.Project.Id);
        }

        public void Create(Guid projectId)
        {
            _cashFlowResourceUsageRepository.Add(new CashFlowResourceUsageResults(projectId), UnitOfWork);
        }
    }
}
