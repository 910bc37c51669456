/*
 * Flags a project whose parent schedule items carry cost. Direct and overhead schedule items are
 * combined, and an item counts as a parent when any item in that combined set names it as its
 * ParentId. A parent is invalid if it has a resource id, or if its cost estimate is found and has
 * at least one line. Any invalid parent adds a single message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToJobpac
{
	public class CheckParentScheduleItemsDoNotContainCosts : CheckHandlerBase, ICarryOutChecks<CanExportToJobpacCheck>
	{
		private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
		private readonly IDirectCostEstimatesQueryDomainService _directCostEstimatesQueryDomainService;
		private readonly IOverheadCostEstimatesQueryDomainService _overheadCostEstimatesQueryDomainService;
		private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
		
		public CheckParentScheduleItemsDoNotContainCosts(IDirectCostScheduleRepository directCostScheduleRepository, IDirectCostEstimatesQueryDomainService directCostEstimatesQueryDomainService, IOverheadCostEstimatesQueryDomainService overheadCostEstimatesQueryDomainService, IOverheadCostScheduleRepository overheadCostScheduleRepository)
		{
			_directCostScheduleRepository = directCostScheduleRepository;
			_directCostEstimatesQueryDomainService = directCostEstimatesQueryDomainService;
			_overheadCostEstimatesQueryDomainService = overheadCostEstimatesQueryDomainService;
			_overheadCostScheduleRepository = overheadCostScheduleRepository;
		}
		
		public void Check(CanExportToJobpacCheck check)
		{
			var directCostSchedule = _directCostScheduleRepository.GetForRead(check.ProjectId);
			var overheadCostSchedule = _overheadCostScheduleRepository.GetForRead(check.ProjectId);
			// Because both schedules share one array, the ParentId comparison below matches across
			// direct and overhead items alike.
			var allScheduleItems = directCostSchedule.ItemsById.Values.OfType<ICostScheduleItem>().Union(overheadCostSchedule.ItemsById.Values).ToArray();
			// Lookup from estimate id to estimate, merged from the direct and overhead query
			// services.
			var estimatesById = new Dictionary<Guid, IUpdatableCostEstimate>();
			estimatesById.AddRange(_directCostEstimatesQueryDomainService.GetCostEstimatesById(check.ProjectId));
			estimatesById.AddRange(_overheadCostEstimatesQueryDomainService.GetCostEstimatesById(check.ProjectId));
			// Every item is compared with every item, so the work grows with the square of the
			// item count; for example, with items A and B where B.ParentId equals A.Id, A is a
			// parent and B is not.
			var parents = allScheduleItems.Where((ICostScheduleItem item) => allScheduleItems.Any((ICostScheduleItem other) => other.ParentId == item.Id));
			var invalidParents = parents.Where(parent => {
				// A parent with no resource id passes if its estimate id is missing from the map
				// or its estimate has no lines.
				return parent.ResourceId.IsNotNullOrEmpty() ||
					(estimatesById.ContainsKey(parent.CostEstimateId) && estimatesById[parent.CostEstimateId].Lines.Any());
			});
			if (invalidParents.Any())
			{
				// One message covers every invalid parent, however many there are.
				check.Messages.Add("Parent schedule items cannot contain cost");
			}
		}
	}
}
