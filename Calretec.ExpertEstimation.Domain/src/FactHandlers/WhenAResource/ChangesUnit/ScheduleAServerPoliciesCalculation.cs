/*
 * A resource unit change schedules a server policies calculation for the whole project, with no
 * resource id, once for each fact.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesUnit;

public class ScheduleAServerPoliciesCalculation : 
	EventHandlerBase,
	IHandle<ResourceUnitChanged>
{
	public ScheduleAServerPoliciesCalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
	{ }

	public void Handle(ResourceUnitChanged fact)
	{
		UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.ServerPolicies);
	}
}
