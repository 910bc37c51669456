/*
 * Applies batches of edits to a project's spread groups: name, description, unit, and which
 * direct-cost schedule items each group holds. Each method loads the project's spread groups for
 * writing through the inherited unit of work, applies the requests in list order, and returns an
 * empty response object. None of the methods calls a save. Only the allocation update raises a
 * domain fact.
 */
using Calretec.ExpertEstimation.Domain.Entities.SpreadGroupsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.SpreadGroups;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.SpreadGroup;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class SpreadGroupUpdateDomainService : DomainServiceThatWritesAggregates, ISpreadGroupUpdateDomainService
    {
        private readonly ISpreadGroupsRepository _spreadGroupsRepository;

        public SpreadGroupUpdateDomainService(IUnitOfWork unitOfWork, ISpreadGroupsRepository spreadGroupsRepository)
            : base(unitOfWork)
        {
            _spreadGroupsRepository = spreadGroupsRepository;
        }

        public UpdateNameResponse UpdateName(Guid projectId, List<UpdateSpreadGroupNameRequestDto> requests)
        {
            SpreadGroups spreadGroups = _spreadGroupsRepository.GetForWrite(projectId, UnitOfWork);
            foreach (UpdateSpreadGroupNameRequestDto request in requests)
                spreadGroups.SetSpreadGroupName(projectId, request.Id, request.Name);
            return new UpdateNameResponse();
        }

        public UpdateDescriptionResponse UpdateDescription(Guid projectId, List<UpdateSpreadGroupDescriptionRequestDto> requests)
        {
            SpreadGroups spreadGroups = _spreadGroupsRepository.GetForWrite(projectId, UnitOfWork);
            foreach (UpdateSpreadGroupDescriptionRequestDto request in requests)
                spreadGroups.Items.Single(sg => sg.Id == request.Id).SetDescription(projectId, request.Description);
            return new UpdateDescriptionResponse();
        }

        public UpdateUnitResponse UpdateUnit(Guid projectId, List<UpdateSpreadGroupUnitRequestDto> requests)
        {
            SpreadGroups spreadGroups = _spreadGroupsRepository.GetForWrite(projectId, UnitOfWork);
            foreach (UpdateSpreadGroupUnitRequestDto request in requests)
                spreadGroups.Items.Single(sg => sg.Id == request.Id).SetUnit(projectId, request.Unit);
            return new UpdateUnitResponse();
        }

        public UpdateSpreadGroupAllocationResponse UpdateSpreadAllocation(Guid projectId, List<UpdateSpreadGroupRequestDto> requests)
        {
            IEnumerable<ISpreadGroup> spreadGroups = _spreadGroupsRepository.GetForWrite(projectId, UnitOfWork).Items;
            // A null or empty list skips the whole block, so no allocation fact is raised.
            if (!requests.IsNullOrEmpty())
            {
                foreach (UpdateSpreadGroupRequestDto request in requests)
                {
                    // The item is first removed from every group that holds it, and ToArray
                    // collects those groups before any is changed. For example, if item 7 is in
                    // group A and the request names B, item 7 leaves A and joins B. A null
                    // SpreadGroupId leaves it unassigned.
                    spreadGroups.Where(sg => sg.AssignedDirectCostScheduleIds.Contains(request.ScheduleItemId)).ToArray().ForEach(sg => sg.RemoveDirectCostScheduleIdIfItIsAssigned(request.ScheduleItemId));
                    if (request.SpreadGroupId != null)
                        spreadGroups.Single(sg => sg.Id == request.SpreadGroupId).AddDirectCostScheduleId(request.ScheduleItemId);
                }
                // Raised once per non-empty batch, carrying only the project Id.
                DomainFacts.Raise(new SpreadGroupAllocationsChanged(projectId));
            }
            return new UpdateSpreadGroupAllocationResponse();
        }
    }
}
