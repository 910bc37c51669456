using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CashFlowScenarioAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Overhead;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAOverheadCostScheduleItem.ChangesDescription
{
	/// <summary>
	///     Updates the Description for the Activities associated with an Overhead Cost Schedule Item when its Description
	///     changes.
	/// </summary>
	public class UpdateAssociatedActivities : EventHandlerBase,
	                                          IHandle<OverheadCostScheduleItemDescriptionChanged>
	{
		/// <summary>
		/// Scenarios are loaded for write through the unit of work, so renames made here go into
		/// the same unit of work as the fact.
		/// </summary>
		private readonly ICashFlowScenariosRepository _cashFlowScenariosRepository;

		public UpdateAssociatedActivities(ICashFlowScenariosRepository cashFlowScenariosRepository,
		                                  IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
			_cashFlowScenariosRepository = cashFlowScenariosRepository;
		}

		/// <summary>
		/// Only scenarios sourced from the project estimate are searched. Each scenario is
		/// flattened so nested activities are found too.
		/// </summary>
		public void Handle(OverheadCostScheduleItemDescriptionChanged fact)
		{
			// Identify any Activities linked to this Cost Schedule Item ... (there can be only one) ...
			foreach (var linkedActivities in _cashFlowScenariosRepository
			                                 .GetForWrite(fact.ProjectId,
			                                              UnitOfWork).Scenarios
			                                 .Where(s => s.ActivitySource ==
			                                             ActivitySource.CostSchedule).ToDictionary(s => s.Id,
				                                 s => s.Flatten().Where(a =>
					                                   a.OverheadCostAllocations.ContainsKey(fact.Item.Id))))
			{
				// ... and update their Descriptions
				foreach (var linkedActivity in linkedActivities.Value)
				{
					// The scenario id is passed alongside the activity. If no activity references
					// the item, nothing is renamed.
					linkedActivity.SetName(fact.ProjectId, linkedActivities.Key, fact.Item.Description);
				}
			}
		}
	}
}
