/*
 * Adds one message to a Jobpac export check when any cost estimate line description is longer than
 * 2000 characters after trimming. Lines come from two sources: the estimates of direct and
 * overhead cost schedule items, and the cost estimates of group resources in the resource
 * schedule. Estimates from both query services are merged into one lookup keyed by item id, and
 * the schedule items are matched against that lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToJobpac
{
    public class CheckCostEstimateLineDescriptionsAreNotTooLong
        : CheckHandlerBase
        , ICarryOutChecks<CanExportToJobpacCheck>
    {
        private const int MaxLength = 2000;
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly IDirectCostEstimatesQueryDomainService _directCostEstimatesQueryDomainService;
        private readonly IOverheadCostEstimatesQueryDomainService _overheadCostEstimatesQueryDomainService;
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public CheckCostEstimateLineDescriptionsAreNotTooLong(
            IDirectCostScheduleRepository directCostScheduleRepository
            , IDirectCostEstimatesQueryDomainService directCostEstimatesQueryDomainService
            , IOverheadCostEstimatesQueryDomainService overheadCostEstimatesQueryDomainService
            , IOverheadCostScheduleRepository overheadCostScheduleRepository
            , IResourceScheduleRepository resourceScheduleRepository
        )
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _directCostEstimatesQueryDomainService = directCostEstimatesQueryDomainService;
            _overheadCostEstimatesQueryDomainService = overheadCostEstimatesQueryDomainService;
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        public void Check(CanExportToJobpacCheck check)
        {
            var directCosts = _directCostScheduleRepository.GetForRead(check.ProjectId);
            var overheadCosts = _overheadCostScheduleRepository.GetForRead(check.ProjectId);
            var resourceSchedule = _resourceScheduleRepository.GetForRead(check.ProjectId);

            // OfType to the domain ICostScheduleItem gives the direct items the same element type
            // as the overhead items, so Union can join them; Union also drops duplicates under
            // default equality.
            var costItems = directCosts.ItemsById.Values.OfType<Calretec.ExpertEstimation.Domain.Interfaces.ICostScheduleItem>().Union(overheadCosts.ItemsById.Values);
            var groupsUsingSingleAllocations = resourceSchedule.GetResourcesOfType<Calretec.ExpertEstimation.Interfaces.IGroupResource>();

            var directCostEstimatesById = _directCostEstimatesQueryDomainService.GetCostEstimatesById(check.ProjectId);
            var overheadCostEstimatesById = _overheadCostEstimatesQueryDomainService.GetCostEstimatesById(check.ProjectId);

            // Both estimate maps are copied into one dictionary, so a single lookup serves either
            // kind of schedule item.
            var estimatesById = new Dictionary<Guid, Calretec.ExpertEstimation.Interfaces.IUpdatableCostEstimate>();
            estimatesById.AddRange(directCostEstimatesById);
            estimatesById.AddRange(overheadCostEstimatesById);

            if (costItems
                .Where(i => estimatesById.ContainsKey(i.Id))
                .SelectMany(csi => estimatesById[csi.Id].Lines)
                .Union(
                    groupsUsingSingleAllocations
                        .SelectMany(gr => gr.CostEstimate.Lines)
                )
                .Select(csi => csi.Description)
                .Distinct()
                .Where(d => (d ?? "").Trim().Length > MaxLength)
                .Any())
            {
                check.Messages.Add($"Cost estimate line descriptions must have a length of {MaxLength} characters or less.");
            }
        }
    }
}
