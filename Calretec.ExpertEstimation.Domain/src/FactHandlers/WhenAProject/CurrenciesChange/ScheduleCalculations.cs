/*
 * Schedules currency and direct cost schedule recalculations when a project's currency list
 * changes in a way that matters, and only a direct cost schedule recalculation when the base
 * currency changes.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.CurrenciesChange
{
	public class ScheduleCalculations : EventHandlerBase, IHandle<ProjectCurrenciesChanged>, IHandle<ProjectBaseCurrencyChanged>
	{
		public ScheduleCalculations(IUnitOfWork unitOfWork) : base(unitOfWork) { }
		public void Handle(ProjectCurrenciesChanged fact)
		{
			// True when some code present in both lists has a different base-to-currency rate.
			var currencyChanged = fact.OldCurrencies.Any(
				oc => fact.NewCurrencies.Any(
					nc => nc.CurrencyCode == oc.CurrencyCode
					      && nc.BaseCurrencyToCurrency != oc.BaseCurrencyToCurrency));
			// True when some code appears in only one list; a reordered but otherwise equal list
			// leaves both flags false and schedules nothing.
			var currencyAdedOrRemoved = !fact.OldCurrencies.All(
				oc => fact.NewCurrencies.Any(
					nc => nc.CurrencyCode == oc.CurrencyCode
				)
			)
			                            || !fact.NewCurrencies.All(
				                            nc => fact.OldCurrencies.Any(
					                            oc => nc.CurrencyCode == oc.CurrencyCode
				                            )
			                            );
			if (currencyChanged || currencyAdedOrRemoved)
			{
				UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.Currency, false);
				UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule, false);
			}
		}

		public void Handle(ProjectBaseCurrencyChanged fact)
		{
			UnitOfWork.ScheduleCalculation(fact.ProjectId, ScheduledCalculationType.DirectCostSchedule, false);
		}
	}
}
