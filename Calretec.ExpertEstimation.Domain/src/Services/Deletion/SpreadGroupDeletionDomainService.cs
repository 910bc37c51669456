/*
 * Deletes spread groups from a project and returns what is needed to put them back. The groups
 * aggregate is loaded for writing through the unit of work, the requested ids are deleted on it,
 * and each deleted group is turned into a reinsert model for the response.
 */
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.WebServices.SpreadGroup;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
    public class SpreadGroupDeletionDomainService : DomainServiceThatWritesAggregates, ISpreadGroupDeletionDomainService
    {
        private readonly ISpreadGroupsRepository _spreadGroupsRepository;
        private readonly ISpreadGroupReInsertDomainService _spreadGroupReInsertDomainService;

        public SpreadGroupDeletionDomainService(Interfaces.IUnitOfWork unitOfWork,
            ISpreadGroupsRepository spreadGroupsRepository,
            ISpreadGroupReInsertDomainService spreadGroupReInsertDomainService)
            : base(unitOfWork)
        {
            _spreadGroupsRepository = spreadGroupsRepository;
            _spreadGroupReInsertDomainService = spreadGroupReInsertDomainService;
        }

        public RemoveGroupsResponse DeleteGroups(Guid projectId, List<Guid> ids)
        {
            // Loading for write ties the groups to this unit of work, so the deletion below is
            // tracked with it.
            var spreadGroups = _spreadGroupsRepository.GetForWrite(projectId, UnitOfWork);

            var deletedSpreadGroups = spreadGroups.DeleteGroups(ids.ToArray());

            // Only groups the aggregate reports as deleted get a reinsert model, so an id it did
            // not delete is absent from the response.
            return new RemoveGroupsResponse
            {
                ReInsertModels = deletedSpreadGroups
                    .Select(g => _spreadGroupReInsertDomainService.ToReInsertModel(projectId, g)).ToList()
            };
        }
    }
}
