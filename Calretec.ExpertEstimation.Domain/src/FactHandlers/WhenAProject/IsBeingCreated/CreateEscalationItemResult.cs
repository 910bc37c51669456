/*
 * Sets up the escalation item results aggregate for a project that is being created. Handle reads
 * ProjectId from the ProjectBeingCreated fact and calls Create. Create builds an
 * EscalationItemResults for that id and adds it via the repository under the shared unit of work.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using System;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.EscalationAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    /// <summary>
    /// The type in the attribute matches the EscalationItemResults that Create constructs.
    /// </summary>
    [AggregateCreator(typeof(EscalationItemResults))]
    public class CreateEscalationItemResult : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly IEscalationItemResultsRepository _escalationItemResultsRepository;
        public CreateEscalationItemResult(IUnitOfWork unitOfWork, IEscalationItemResultsRepository escalationItemResultsRepository) :
            base(unitOfWork)
        {
            _escalationItemResultsRepository = escalationItemResultsRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        /// <summary>
        /// Create is public and takes only the id, and it adds a new aggregate on each call without
        /// checking for an existing one.
        /// </summary>
        public void Create(Guid projectId)
        {
            _escalationItemResultsRepository.Add(new EscalationItemResults(projectId), UnitOfWork);
        }
    }
}
