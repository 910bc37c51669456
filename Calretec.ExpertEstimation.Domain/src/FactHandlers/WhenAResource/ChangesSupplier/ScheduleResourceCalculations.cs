/*
 * Schedules a resources calculation for the base resource whose supplier changed, within the
 * fact's project.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesSupplier;

public class ScheduleResourceCalculations : 
	EventHandlerBase,
	IHandle<BaseResourceSupplierChanged>
{
	public ScheduleResourceCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
	{ }

	public void Handle(BaseResourceSupplierChanged fact)
	{
		// One call per fact, scoped to this base resource's id.
		UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, fact.BaseResource.Id);
	}
}
