/*
 * Sets up an escalation results aggregate for a project once the project is created. The aggregate
 * is keyed only by the project id and added through the escalation repository with the unit of
 * work shared through EventHandlerBase.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    [AggregateCreator(typeof(EscalationResults))]
    public class CreateEscalationResult : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectCreated>
    {
        private readonly IEscalationRepository _escalationRepository;

        public CreateEscalationResult(IUnitOfWork unitOfWork, IEscalationRepository escalationRepository) : base(unitOfWork)
        {
            _escalationRepository = escalationRepository;
        }

        public void Handle(ProjectCreated fact)
        {
            // Only the project's id is taken from the fact; nothing else about the project reaches
            // the new aggregate.
            Create(fact.Project.Id);
        }

        public void Create(Guid projectId)
        {
            _escalationRepository.Add(new EscalationResults(projectId), UnitOfWork);
        }
    }
}
