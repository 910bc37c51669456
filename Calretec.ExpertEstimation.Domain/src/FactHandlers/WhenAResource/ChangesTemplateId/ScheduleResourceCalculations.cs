/*
 * Schedules a resources calculation for the resource whose template id changed. Each fact makes
 * one call, scoped to the project and that resource's id.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesTemplateId;

public class ScheduleResourceCalculations : 
	EventHandlerBase,
	IHandle<ResourceTemplateIdChanged>
{
	public ScheduleResourceCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
	{ }

	public void Handle(ResourceTemplateIdChanged fact)
	{
		// The id comes from fact.Resource.
		UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, fact.Resource.Id);
	}
}
