/*
 * Schedules a resources calculation limited to the resource whose type changed. Another handler of
 * ResourceTypeChanged schedules estimated costs for the same fact.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesType;

public class ScheduleAResourcesCalculation : 
	EventHandlerBase,
	IHandle<ResourceTypeChanged>
{
	public ScheduleAResourcesCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
	{ }

	public void Handle(ResourceTypeChanged fact)
	{
		UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, fact.Resource.Id);
	}
}
