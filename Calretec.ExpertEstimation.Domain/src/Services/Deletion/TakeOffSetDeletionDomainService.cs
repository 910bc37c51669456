/*
 * Deletes a project's take-off sets, but only when nothing still references them. A reference
 * check runs first, and if it reports any references, their descriptions are returned as rejection
 * reasons and nothing is deleted. Otherwise reinsert models are built from the matching sets
 * before deletion, and the response returns them so the sets can be put back.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Checks;
using Calretec.ExpertEstimation.Domain.Checks.TakeOffSets;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
    public class TakeOffSetDeletionDomainService : DomainServiceThatWritesAggregates, ITakeOffSetDeletionDomainService
    {
        private readonly ITakeOffSetRepository _takeOffSetRepository;
        private readonly ITakeOffSetReinsertDomainService _takeOffSetReinsertDomainService;

        public TakeOffSetDeletionDomainService(IUnitOfWork unitOfWork,
            ITakeOffSetRepository takeOffSetRepository,
            ITakeOffSetReinsertDomainService takeOffSetReinsertDomainService):
            base(unitOfWork)
        {
            _takeOffSetRepository = takeOffSetRepository;
            _takeOffSetReinsertDomainService = takeOffSetReinsertDomainService;
        }

        public RemoveTakeOffSetsResponse RemoveTakeOffSets(Guid projectId, IEnumerable<Guid> ids)
        {
            // The Ids are materialised once because the check, the lookup and the delete each read
            // them.
            var guids = ids.ToArray();
            var items = _takeOffSetRepository.GetForWrite(projectId, UnitOfWork);
            var response = new RemoveTakeOffSetsResponse();

            var check = new TakeOffSetsAreBeingReferencedCheck(projectId, guids);
            DomainChecks.Check(check);

            // Any single reference blocks the whole batch; sets without references are not deleted
            // either.
            if (check.ReferenceDescriptions.Any())
            {
                response.ReasonsWhyDeleteWasRejected = check.ReferenceDescriptions.ToList();
                return response;
            }

            //for reinsert
            var removedItems = FindItemsToBeRemoved(guids, items);
            // The models are built before DeleteTakeOffSets runs, so they capture each set as it
            // was before it was removed.
            var reinsertModels = removedItems.ToArray().Select(i =>
            {
                return _takeOffSetReinsertDomainService.ToReinsertModel(projectId, i);
            }).ToList();

            items.DeleteTakeOffSets(projectId, guids);
            response.ReInsertModels = reinsertModels;
            return response;
        }

        /// <summary>
        /// Ids with no matching set are ignored, and Distinct drops repeated items. For example,
        /// ids [A, A, B] where only A exists give [A].
        /// </summary>
        private List<ITakeOffSet> FindItemsToBeRemoved(Guid[] ids, TakeOffSets takeOffSets)
        {
            return takeOffSets.Items.Where(i => ids.Contains(i.Id)).ToList().Distinct().ToList();
        }
    }
}
