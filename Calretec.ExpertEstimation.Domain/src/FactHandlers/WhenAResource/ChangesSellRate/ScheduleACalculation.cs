/*
 * On every sell rate change, schedules a Resources calculation for the fact's project without
 * naming any resource.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesSellRate;

/// <summary>
/// Any sell rate change schedules a project-wide invoiced value calculation.
/// </summary>
public class ScheduleACalculation : EventHandlerBase,
                                    IHandle<BaseResourceSellRateChanged>
{
	public ScheduleACalculation(IUnitOfWork unitOfWork) : base(unitOfWork)
	{ }

	public void Handle(BaseResourceSellRateChanged fact)
	{
		// Only the project id and type are passed. The base rate and duration handlers also pass
		// the changed resource's id and false.
		UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources);
	}
}
