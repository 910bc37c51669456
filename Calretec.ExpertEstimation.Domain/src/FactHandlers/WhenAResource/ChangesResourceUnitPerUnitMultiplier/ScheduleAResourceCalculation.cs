/*
 * Asks the unit of work for a resources calculation limited to the resource whose unit-per-unit
 * multiplier changed, in the fact's project.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesResourceUnitPerUnitMultiplier;

public class ScheduleAResourceCalculation : EventHandlerBase,
                                            IHandle<ResourceUnitPerUnitMultiplierChanged>
{
	public ScheduleAResourceCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
	{ }

	public void Handle(ResourceUnitPerUnitMultiplierChanged fact)
	{
		// The third argument narrows the resources calculation to this one resource id.
		UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, fact.Resource.Id);
	}
}
