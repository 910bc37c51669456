/*
 * When a direct cost schedule item becomes hidden, its margin is set to apply at project level.
 * Showing the item again changes nothing, so the Project setting stays in place.
 */
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesIsHiddenProperty
{
	public class UpdateItemSpecificMarginAppliesTo : EventHandlerBase, IHandle<DirectCostScheduleItemIsHiddenChanged>
	{
		public UpdateItemSpecificMarginAppliesTo(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemIsHiddenChanged fact)
		{
			// The setting is driven by the item's current flag, not by any old value held in the
			// fact.
			if (fact.Item.IsHidden)
			{
				fact.Item.SetApplyMarginToItemType(fact.ProjectId, Enums.ApplyMarginToItemType.Project);
			}
		}
	}
}
