/*
 * Gives a project being created its MarginSettings aggregate. Handle forwards the fact's ProjectId
 * to the public Create, which adds a new MarginSettings for that id to the margin settings
 * repository under the base class's unit of work.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.MarginSettingsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(MarginSettings))]
    public class CreateTheMargins : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly IMarginSettingsRepository _settingsRepository;

        public CreateTheMargins(IUnitOfWork unitOfWork, IMarginSettingsRepository settingsRepository) : base(unitOfWork)
        {
            _settingsRepository = settingsRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // No existing settings are looked up; every call adds another.
            _settingsRepository.Add(new MarginSettings(projectId), UnitOfWork);
        }
    }
}
