/*
 * On each resource type change, schedules an estimated costs calculation for the project. No
 * resource id is passed, so the calculation is not narrowed to the changed resource.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesType;

public class ScheduleAnEstimatedCostsCalculation : 
	EventHandlerBase,
	IHandle<ResourceTypeChanged>
{
	public ScheduleAnEstimatedCostsCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
	{ }

	public void Handle(ResourceTypeChanged fact)
	{
		UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.EstimatedCosts);
	}
}
