/*
 * Seeds a new project's cash-flow settings with two default calendars when a ProjectCreated fact
 * is handled. Unlike the aggregate creators, it adds nothing to a repository. It loads the
 * existing Project for writing and changes its CashFlowSettings in place.
 */
using System.Linq;

using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
	/// <summary>
	/// Fact handler for ProjectCreated fact
	/// </summary>
    public class CreateTheDefaultCalendars
        : EventHandlerBase, IHandle<Facts.Project.ProjectCreated>
    {
        #region Fields
        private readonly IProjectRepository _projectRepository;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="unitOfWork"></param>
        /// <param name="projectRepository"></param>
        public CreateTheDefaultCalendars(IUnitOfWork unitOfWork, IProjectRepository projectRepository) : base(unitOfWork)
		{
            _projectRepository = projectRepository;
        }
        #endregion

        #region Event handling

		/// <summary>
		/// Handles ProjectCreated fact.
		/// </summary>
		/// <param name="fact"></param>
		public void Handle(Facts.Project.ProjectCreated fact)
        {
            // Loaded for writing within the handler's UnitOfWork. The calendar changes below are
            // made on this instance.
            Project project = _projectRepository.GetForWrite(fact.Project.Id, UnitOfWork);

            // Defaults are set only when the project has no calendars. Calendars already present
            // are kept, and handling the fact a second time adds nothing.
            if (!project.CashFlowSettings.Calendars.Any())
            {
                // Working days are Weekdays flags combined with bitwise OR. "5 Day Week" sets
                // Monday to Friday and "7 Day Week" sets all seven days. Both pass null as the
                // third constructor argument.
                var calendars = new[]
                {
                    new Calendar("5 Day Week", Enums.Weekdays.Monday|Enums.Weekdays.Tuesday|Enums.Weekdays.Wednesday|Enums.Weekdays.Thursday|Enums.Weekdays.Friday, null),
                    new Calendar("7 Day Week", Enums.Weekdays.Monday|Enums.Weekdays.Tuesday|Enums.Weekdays.Wednesday|Enums.Weekdays.Thursday|Enums.Weekdays.Friday|Enums.Weekdays.Saturday|Enums.Weekdays.Sunday, null)
                };

                project.CashFlowSettings.SetCalendars(project.Id, calendars);
            }
        }
        #endregion
    }
}
