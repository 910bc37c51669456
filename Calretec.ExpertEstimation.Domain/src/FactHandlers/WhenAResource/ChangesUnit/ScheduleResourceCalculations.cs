/*
 * Schedules a resources calculation for the resource whose unit changed. A separate handler
 * schedules server policies for the same fact.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesUnit;

public class ScheduleResourceCalculations : 
	EventHandlerBase,
	IHandle<ResourceUnitChanged>
{
	public ScheduleResourceCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
	{ }

	public void Handle(ResourceUnitChanged fact)
	{
		UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, fact.Resource.Id);
	}
}
