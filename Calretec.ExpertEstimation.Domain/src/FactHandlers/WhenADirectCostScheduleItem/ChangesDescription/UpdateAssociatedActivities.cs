/*
 * Renames the cash-flow activities tied to a direct cost schedule item when its description
 * changes. It loads the project's scenarios for writing, keeps those whose activities come from
 * the cost schedule, and names every flattened activity whose direct cost allocations include the
 * item's id.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesDescription
{
	public class UpdateAssociatedActivities : EventHandlerBase, IHandle<DirectCostScheduleItemDescriptionChanged>
	{
		private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;

		public UpdateAssociatedActivities(ICashFlowScenariosRepository cashFlowScenariosRepository, IUnitOfWork unitOfWork) : base(unitOfWork)
		{
			_cashFlowScenariosRepository = cashFlowScenariosRepository;
		}

		public void Handle(DirectCostScheduleItemDescriptionChanged fact)
		{
			// ToDictionary throws if two scenarios share an id; the allocation filter in each
			// value is deferred and only runs inside the loops below.
			var scenarios = _cashFlowScenariosRepository.GetForWrite(fact.ProjectId, UnitOfWork).Scenarios.Where(s => s.ActivitySource == ActivitySource.CostSchedule).ToDictionary(s => s.Id, s =>s.Flatten().Where(a => a.DirectCostAllocations.ContainsKey(fact.Item.Id)));
			
			foreach (var scenario in scenarios)
			{
				foreach (var activity in scenario.Value)
				{
					activity.SetName(fact.ProjectId, scenario.Key, fact.Item.Description);
				}	
			}
		}
	}
}
