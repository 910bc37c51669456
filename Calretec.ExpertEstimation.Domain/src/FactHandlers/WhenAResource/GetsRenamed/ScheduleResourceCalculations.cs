/*
 * Schedules a Resources calculation for the renamed resource's project, scoped to that one
 * resource.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.GetsRenamed
{
	/// <summary>
	/// A rename triggers a unit-per-unit recalculation for that resource only.
	/// </summary>
	public class ScheduleResourceCalculations : EventHandlerBase, IHandle<ResourceRenamed>
	{
		public ScheduleResourceCalculations(IUnitOfWork unitOfWork) : base(unitOfWork)
		{

		}

		public void Handle(ResourceRenamed fact)
		{
			// The id is wrapped in a one-element array and false is passed, the same shape the
			// base rate and duration handlers use. fact.Resource must be set.
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Resources, new[] { fact.Resource.Id }, false);
		}
	}
}
