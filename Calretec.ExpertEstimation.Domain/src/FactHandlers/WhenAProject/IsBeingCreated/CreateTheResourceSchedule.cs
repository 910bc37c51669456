/*
 * Creates the ResourceSchedule aggregate when a project is being created; Handle passes the
 * ProjectBeingCreated fact's ProjectId to Create, which adds the schedule through the resource
 * schedule repository.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(ResourceSchedule))]
    public class CreateTheResourceSchedule : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public CreateTheResourceSchedule(
            IUnitOfWork unitOfWork,            
            IResourceScheduleRepository resourceScheduleRepository
        ) : base(unitOfWork)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // Unlike the other creators here, this constructor takes a second argument, a fixed
            // true; what that flag controls is defined in ResourceSchedule, and changing it
            // affects every schedule created this way.
            _resourceScheduleRepository.Add(new ResourceSchedule(projectId, true), UnitOfWork);
        }
    }
}
