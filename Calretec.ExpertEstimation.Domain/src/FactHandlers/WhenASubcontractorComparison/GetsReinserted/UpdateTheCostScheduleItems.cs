/*
 * When comparisons are reinserted, this handler marks the cost schedule items referenced by their
 * items as quoted, and raises a ShardChanged fact for each item it marks. If any of those items is
 * already quoted, it throws instead.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.SubcontractorComparison;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenASubcontractorComparison.GetsReinserted
{
	public class UpdateTheCostScheduleItems : EventHandlerBase, IHandle<SubcontractorComparisonsReinserted>
	{
		private readonly IDirectCostScheduleRepository _directCostScheduleRepository;

		public UpdateTheCostScheduleItems(IUnitOfWork unitOfWork, IDirectCostScheduleRepository directCostScheduleRepository)
			: base(unitOfWork)
		{
			_directCostScheduleRepository = directCostScheduleRepository;
		}

		public void Handle(SubcontractorComparisonsReinserted fact)
		{
			// The ids are flattened across all reinserted comparisons, and duplicate ids are kept.
			var costScheduleItemIds
				= fact.SubcontractorComparisons
					.SelectMany(c => c.Items)
					.Select(i => i.CostScheduleItemId)
					.ToArray();
			// When no item references the cost schedule, it is not loaded at all.
			if (costScheduleItemIds.Any())
			{
				// The schedule is loaded for write through the unit of work because the items are
				// modified below.
				var costScheduleItems
					= _directCostScheduleRepository
						.GetForWrite(fact.ProjectId, UnitOfWork)
						.ItemsById
						.TryGetMany(costScheduleItemIds)
						.ToArray();

				// This check covers every fetched item before any is changed, so one
				// already-quoted item aborts the handler with nothing marked.
				if (costScheduleItems.Any(c => c.IsQuoted))
				{
					throw new ExpertEstimationException("A referenced cost schedule item is already quoted.");
				}

				costScheduleItems
					.ForEach(c =>
					{
						c.SetIsQuoted(fact.ProjectId, true);
						// One ShardChanged fact is raised per modified item, directly after its
						// flag is set.
						DomainFacts.Raise(new ShardChanged(c));
					});
			}
		}
	}
}
