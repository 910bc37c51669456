/*
 * Sets up the escalation activity results aggregate while a project is being created. Handle
 * receives ProjectBeingCreated and forwards the fact's ProjectId to Create. Create builds an empty
 * EscalationActivityResults for that project and adds it through the repository, passing the unit
 * of work held by EventHandlerBase.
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
    /// The attribute names EscalationActivityResults, the type that Create passes to the
    /// repository.
    /// </summary>
    [AggregateCreator(typeof(EscalationActivityResults))]
    public class CreateEscalationActivityResult : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly IEscalationActivityResultsRepository _escalationActivityResultsRepository;
        public CreateEscalationActivityResult(IUnitOfWork unitOfWork, IEscalationActivityResultsRepository escalationActivityResultsRepository) :
            base(unitOfWork)
        {
            _escalationActivityResultsRepository = escalationActivityResultsRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        /// <summary>
        /// Every call builds a new EscalationActivityResults for the given id, without looking for
        /// one that already exists.
        /// </summary>
        public void Create(Guid projectId)
        {
            _escalationActivityResultsRepository.Add(new EscalationActivityResults(projectId), UnitOfWork);
        }
    }
}
