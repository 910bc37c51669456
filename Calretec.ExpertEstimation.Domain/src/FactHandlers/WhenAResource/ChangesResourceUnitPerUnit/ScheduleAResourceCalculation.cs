/*
 * Schedules a resources calculation for the one resource whose unit-per-unit list changed, using
 * the project id and resource id carried by the fact.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesResourceUnitPerUnit;

public class ScheduleAResourceCalculation : EventHandlerBase,
                                            IHandle<ResourceUnitPerUnitChanged>
{
	public ScheduleAResourceCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
	{ }

	public void Handle(ResourceUnitPerUnitChanged fact)
	{
		// Every fact makes its own scheduling call; there is no queued flag here as in the message
		// handlers.
		UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, fact.Resource.Id);
	}
}
