/*
 * After project margin results are calculated, schedules a to-do list calculation for the project.
 * When the project has any metrics, it schedules a metrics calculation as well. The metrics
 * controller service is read only to decide whether that second calculation is needed.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.ProjectMargins;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Domain.Services.Controller.Metrics;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenMarginResults.GetCalculated
{
    public class ScheduleAToDoListCalculation: EventHandlerBase,
        IHandle<ProjectMarginsResultsCalculated>,
        IHandleFacts
    {
        private readonly IMetricsControllerService _metricsControllerService;

        /// <summary>
        /// Default constructor of the <see cref="ScheduleAToDoListCalculation"/> class
        /// </summary>
        public ScheduleAToDoListCalculation(
            IUnitOfWork unitOfWork,
            IMetricsControllerService metricsControllerService
        )
            : base(unitOfWork)
        {
            _metricsControllerService = metricsControllerService;
        }

        /// <summary>
        /// Handle the event
        /// </summary>
        /// <param name="fact">The instance of the event class</param>
        public void Handle(ProjectMarginsResultsCalculated fact)
        {
            // The to-do list is scheduled for every fact, before the metrics check and whatever
            // its outcome.
            UnitOfWork.ScheduleCalculation(fact.ProjectId,ScheduledCalculationType.TodoList, false);
            
            // GetForRead is called for every fact. An empty result skips the metrics calculation,
            // and any entry at all schedules it.
            if (_metricsControllerService.GetForRead(fact.ProjectId).Any() == true)
                UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Metrics, false);
        }
    }
}
