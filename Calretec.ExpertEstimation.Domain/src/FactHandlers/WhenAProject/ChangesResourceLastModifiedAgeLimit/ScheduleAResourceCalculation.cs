/*
 * When a project's resource last-modified age limit changes, asks the unit of work to schedule a
 * direct cost schedule calculation for that project rather than computing anything here.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.ChangesResourceLastModifiedAgeLimit
{
	public class ScheduleAResourceCalculation : EventHandlerBase, IHandle<ResourceLastModifiedAgeLimitChangedFact>
	{
		public ScheduleAResourceCalculation(IUnitOfWork unitOfWork) : base(unitOfWork) { }

		public void Handle(ResourceLastModifiedAgeLimitChangedFact fact)
		{
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule, false);
		}
	}
}
