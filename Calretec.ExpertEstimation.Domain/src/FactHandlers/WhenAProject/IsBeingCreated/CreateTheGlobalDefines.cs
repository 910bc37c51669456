/*
 * On ProjectBeingCreated, adds a GlobalDefines aggregate for the project id through the global
 * define list repository, enlisted in the handler's unit of work. Handle only forwards the id to
 * the public Create.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(GlobalDefines))]
    public class CreateTheGlobalDefines : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly IGlobalDefineListRepository _globalDefineListRepository;

        public CreateTheGlobalDefines(IUnitOfWork unitOfWork, IGlobalDefineListRepository globalDefineListRepository) :
            base(unitOfWork)
        {
            _globalDefineListRepository = globalDefineListRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // Create does no lookup first, so each call adds another GlobalDefines for the id.
            _globalDefineListRepository.Add(new GlobalDefines(projectId), UnitOfWork);
        }
    }
}
