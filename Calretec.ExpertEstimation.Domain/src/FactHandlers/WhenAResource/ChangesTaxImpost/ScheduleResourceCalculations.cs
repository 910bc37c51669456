/*
 * Schedules a resources calculation scoped to the base resource whose tax impost changed, in the
 * fact's project.
 */
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesTaxImpost;

public class ScheduleResourceCalculations : 
	EventHandlerBase,
	IHandle<BaseResourceTaxImpostChanged>
{
	public ScheduleResourceCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
	{ }

	public void Handle(BaseResourceTaxImpostChanged fact)
	{
		// Each fact triggers its own call; there is no queued flag here as in the message
		// handlers.
		UnitOfWork.ScheduleCalculation(
				fact.ProjectId, ScheduledCalculationType.Resources, 
				fact.BaseResource.Id);
	}
}
