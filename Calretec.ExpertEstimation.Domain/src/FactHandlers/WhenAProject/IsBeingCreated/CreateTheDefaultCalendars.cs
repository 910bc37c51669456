/*
 * When a project is being created, loads that project for writing through the unit of work. If its
 * cash-flow settings hold no calendars yet, it gives the project two default calendars: a five-day
 * week of Monday to Friday and a seven-day week covering every day, with the days combined as
 * Weekdays flags.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    public class CreateTheDefaultCalendars : EventHandlerBase,
        IHandle<ProjectBeingCreated>
    {
        private readonly IProjectRepository _projectRepository;

        public CreateTheDefaultCalendars(IUnitOfWork unitOfWork, IProjectRepository projectRepository) :
            base(unitOfWork)
        {
            _projectRepository = projectRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            var project = _projectRepository.GetForWrite(fact.ProjectId, UnitOfWork);

            // The guard keeps any calendars already present; the defaults are set only when the
            // list is empty, so handling the fact a second time adds nothing.
            if (!project.CashFlowSettings.Calendars.Any())
            {
                var calendars = new[]
                {
                    new Calendar("5 Day Week", Weekdays.Monday | Weekdays.Tuesday | Weekdays.Wednesday |
                                                 Weekdays.Thursday | Weekdays.Friday, null),
                    new Calendar("7 Day Week", Weekdays.Monday | Weekdays.Tuesday | Weekdays.Wednesday |
                                                 Weekdays.Thursday | Weekdays.Friday | Weekdays.Saturday |
                                                 Weekdays.Sunday, null)
                };

                project.CashFlowSettings.SetCalendars(project.Id, calendars);
            }
        }
    }
}
