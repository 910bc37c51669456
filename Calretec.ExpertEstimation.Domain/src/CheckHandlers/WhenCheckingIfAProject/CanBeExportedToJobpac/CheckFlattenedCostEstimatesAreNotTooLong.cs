/*
 * Counts, for each direct and overhead cost schedule item in a project, how many estimate lines it
 * produces once group resources are expanded into their own estimates. If any item goes over the
 * limit, one message is added. Check loads the schedules, the group resources and all cost
 * estimates, then calls CountCostEstimateLines for each item. That method recurses into each group
 * resource a line points to. The first item over the limit ends the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToJobpac
{
    public class CheckFlattenedCostEstimatesAreNotTooLong : CheckHandlerBase, ICarryOutChecks<CanExportToJobpacCheck>
	{
		private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
		private readonly IDirectCostEstimatesQueryDomainService _directCostEstimatesQueryDomainService;
		private readonly IOverheadCostEstimatesQueryDomainService _overheadCostEstimatesQueryDomainService;
		private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
		private readonly IResourceScheduleRepository _resourceScheduleRepository;
		
		/// <summary>
		/// Upper bound on the flattened line count of a single item: 99999 passes and 100000 fails.
		/// </summary>
		private const int MaxLineCount = 99999;
		
		public CheckFlattenedCostEstimatesAreNotTooLong(IDirectCostScheduleRepository directCostScheduleRepository, IDirectCostEstimatesQueryDomainService directCostEstimatesQueryDomainService, IOverheadCostEstimatesQueryDomainService overheadCostEstimatesQueryDomainService, IOverheadCostScheduleRepository overheadCostScheduleRepository, IResourceScheduleRepository resourceScheduleRepository)
		{
			_directCostScheduleRepository = directCostScheduleRepository;
			_directCostEstimatesQueryDomainService = directCostEstimatesQueryDomainService;
			_overheadCostEstimatesQueryDomainService = overheadCostEstimatesQueryDomainService;
			_overheadCostScheduleRepository = overheadCostScheduleRepository;
			_resourceScheduleRepository = resourceScheduleRepository;
		}
		
		public void Check(CanExportToJobpacCheck check)
		{
			var directCostSchedule = _directCostScheduleRepository.GetForRead(check.ProjectId);
			var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(check.ProjectId);
			var resourceSchedule = _resourceScheduleRepository.GetForRead(check.ProjectId);
			// Direct and overhead items go into one array so that both kinds are measured against
			// the same limit; Union also drops items that compare equal.
			var scheduleItems = directCostSchedule
				.ItemsById.Values.OfType<ICostScheduleItem>()
				.Union(overheadCostSchedule.ItemsById.Values)
				.ToArray();
			var groupResourcesById = resourceSchedule.GetResourcesOfTypeById<IGroupResource>();
			// Direct and overhead estimates are merged into one lookup by estimate id, so the loop
			// can find an item's estimate without knowing which schedule it came from.
			var estimatesById = new Dictionary<Guid, IUpdatableCostEstimate>();
			estimatesById.AddRange(_directCostEstimatesQueryDomainService.GetCostEstimatesById(check.ProjectId));
			estimatesById.AddRange(_overheadCostEstimatesQueryDomainService.GetCostEstimatesById(check.ProjectId));
			foreach (var scheduleItem in scheduleItems)
			{
				// The count is reset for every item, so the limit applies to each item's own
				// flattened total, not to the project as a whole.
				var lineCount = 0;
				// Only resource items add a cost estimate
				if (scheduleItem.ResourceId.IsNotNullOrEmpty())
				{
					// Only a resource found among the group resources has an estimate to expand;
					// any other resource id adds nothing.
					if (groupResourcesById.TryGetValue(scheduleItem.ResourceId.Value, out var groupResource))
					{
						CountCostEstimateLines(groupResource.CostEstimate, groupResourcesById, ref lineCount);						
					}
				}
				// The limit is compared here, after both the group resource's lines and the item's
				// own estimate lines are counted; an item whose estimate id is not in the map is
				// not compared.
				if (estimatesById.TryGetValue(scheduleItem.CostEstimateId, out var estimate))
				{
					CountCostEstimateLines(estimate, groupResourcesById, ref lineCount);
					if (lineCount > MaxLineCount)
					{
						// Worked example: the item's group resource has 3 lines, and its own
						// estimate has 2 lines, one of which references a group resource with 4
						// lines, giving 3 + 2 + 4 = 9.
						check.Messages.Add($"Cost estimates cannot exceed {MaxLineCount} lines");
						return;
					}
				}
			}
		}
		
		/// <summary>
		/// Adds one for each line of the estimate. For each line whose resource id is a group
		/// resource, it recurses into that group's estimate, so nested groups are counted at every
		/// depth. The ref parameter carries one running total through all levels.
		/// </summary>
		private void CountCostEstimateLines(ICostEstimate costEstimate, IDictionary<Guid, IGroupResource> groupResourcesById, ref int lineCount)
		{
			foreach (var line in costEstimate.Lines)
			{
				// All lines, including rate lines and item lines.
				lineCount++;
				// Group Resource Sub-Estimates
				if (line.ResourceId.IsNotNullOrEmpty())
				{
					if (groupResourcesById.ContainsKey(line.ResourceId.Value))
					{
						CountCostEstimateLines(groupResourcesById[line.ResourceId.Value].CostEstimate, groupResourcesById, ref lineCount);
					}
				}
			}
		}
	}
}
