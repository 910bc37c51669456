/*
 * Deletes the requested code sets from a project, but only when an AreBeingReferencedCheck run
 * through DomainChecks reports no results. The project's code sets are loaded for writing before
 * the check, so the load happens even for rejected requests. A rejection returns the check results
 * as the reasons and deletes nothing. On success, each removed code set is turned into a reinsert
 * model for the response.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Checks.CodeSets;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.WebServices.CodeSet;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
    public class CodeSetDeletionDomainService : DomainServiceThatWritesAggregates, ICodeSetDeletionDomainService
    {
        private readonly ICodeSetRepository _codeSetRepository;
        private readonly ICodeSetReInsertDomainService _codeSetReInsertDomainService;

        public CodeSetDeletionDomainService(
            IUnitOfWork unitOfWork,
            ICodeSetRepository codeSetRepository,
            ICodeSetReInsertDomainService codeSetReInsertDomainService): base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
            _codeSetReInsertDomainService = codeSetReInsertDomainService;
        }

        public RemoveCodeSetsResponse RemoveCodeSets(Guid projectId, RemoveCodeSetsRequest request)
        {
            var codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);

            var check = new AreBeingReferencedCheck(projectId, request.CodeSetIds.ToArray());
            DomainChecks.Check(check);

            var response = new RemoveCodeSetsResponse();
            // A single check result blocks the whole request; no subset of the ids is deleted.
            if (check.CheckResults.Any())
            {
                response.ReasonsWhyDeleteWasRejected = check.CheckResults;
                return response;
            }

            var removedCodeSets = codeSets.DeleteCodeSet(projectId, request.CodeSetIds.ToArray());

            // The models are built from what DeleteCodeSet returns, not from the request ids.
            var reInsertModels = removedCodeSets.Select(i => _codeSetReInsertDomainService.ToReInsertModel(projectId, i)).ToList();
            response.ReInsertModels = reInsertModels;
            return response;
        }

    }
}
