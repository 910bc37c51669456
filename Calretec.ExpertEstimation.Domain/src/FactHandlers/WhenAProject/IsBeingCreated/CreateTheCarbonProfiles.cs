/*
 * Sets up the carbon profiles aggregate when a project is being created. Handle forwards the
 * ProjectBeingCreated fact's ProjectId to Create. Create builds a CarbonProfiles from that id plus
 * a newly generated Guid and adds it through the repository under the shared unit of work.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using System;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    /// <summary>
    /// The attribute's type is CarbonProfiles, the same type that Create constructs.
    /// </summary>
    [AggregateCreator(typeof(CarbonProfiles))]
    public sealed class CreateTheCarbonProfiles : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly ICarbonProfileRepository _repository;
        public CreateTheCarbonProfiles(IUnitOfWork unitOfWork, ICarbonProfileRepository repository) :
            base(unitOfWork)
        {
            _repository = repository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // A new random Guid is made on every call and passed as the second constructor
            // argument. Two calls for the same project therefore give aggregates with different
            // values here.
            var primary = Guid.NewGuid();
            _repository.Add(new CarbonProfiles(projectId, primary), UnitOfWork);
        }
    }
}
