/*
 * A resource state change schedules two calculations: a resources calculation for that resource
 * and an estimated costs calculation for the project.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesState;

public class ScheduleACalculation : EventHandlerBase,
                                     IHandle<ResourceStateChanged>
{
	public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
	{ }

	public void Handle(ResourceStateChanged fact)
	{
		UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, fact.Resource.Id);
		// No resource id is given, so estimated costs are scheduled for the whole project, once
		// for each fact.
		UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.EstimatedCosts);
	}
}
