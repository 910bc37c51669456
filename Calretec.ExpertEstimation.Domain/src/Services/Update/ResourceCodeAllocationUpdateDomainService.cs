/*
 * Assigns resources to codes within a project's code sets, or clears those assignments. Each
 * request names a code set, a code and a resource. Clear requests run first. Each remaining
 * request moves the resource onto the requested code, taking it off the first code it was
 * allocated to in that code set. Every touched code, including a code a resource was moved from,
 * is collected under its code set, and one fact is raised per code set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Facts.CodeAllocation;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CodeAllocationCalculator.Models.Allocation;
using Calretec.ExpertEstimation.Domain.Services.JobpacExport;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Code;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class ResourceCodeAllocationUpdateDomainService : DomainServiceThatWritesAggregates, IResourceCodeAllocationUpdateDomainService
    {

        private readonly ICodeSetRepository _codeSetRepository;

        public ResourceCodeAllocationUpdateDomainService(ICodeSetRepository codeSetRepository, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
        }

        public UpdateResourcesResponse Update(Guid projectId, List<UpdateResourceCodeAllocationRequestDto> requests)
        {
            // A null or empty list returns an error message instead of throwing, and nothing is
            // loaded.
            if (requests.IsNullOrEmpty())
            {
                return new UpdateResourcesResponse
                {
                    ErrorMessages = new List<global::Calretec.ExpertEstimation.Dtos.ResponseMessage>
                    {
                        new global::Calretec.ExpertEstimation.Dtos.ResponseMessage
                        {
                            ErrorMessage = "No Requests to Update."
                        }
                    }
                };
            }

            // OrderBy on a bool puts false first, so clear requests come before assign requests.
            // The sort is stable, so each group keeps its request order. Example: [assign r1 to A,
            // clear r1 from B] runs as [clear, assign].
            requests = requests.OrderBy(r => !r.ClearAllocation).ToList();
            CodeSets codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);
            Dictionary<Guid, List<ICode>> codesUpdate = new Dictionary<Guid, List<ICode>>();
            requests.ForEach(request => {

                ICodeSet codeSet = codeSets.GetCodeSet(request.CodeSetId, true, $"in {request.GetType().Name}");
                ICode code = codeSet.GetCode(request.CodeId, true, $"in {request.GetType().Name}");
                // Codes are grouped by code set id. A code touched by several requests appears
                // once per request.
                if (!codesUpdate.TryGetValue(codeSet.Id, out List<ICode> codeList)) {
                    codeList = new List<ICode>();
                    codesUpdate.Add(codeSet.Id, codeList);
                }
                codeList.Add(code);

                // A clear only removes the resource from the named code. The code was already
                // recorded, so it is still reported.
                if (request.ClearAllocation)
                {
                    code.RemoveResourceId(request.ResourceId);
                    return;
                }

                // The call returns false when the resource is already on this code, which skips a
                // second AddResourceId.
                if (TryRemoveResourceAllocation(request, codeSet, code.Id, codeList))
                {
                    code.AddResourceId(request.ResourceId);
                }

            });

            // If any Resource was added/removed, we need to mark Resource codes that belong to the same CodeSets as updated
            foreach (KeyValuePair<Guid, List<ICode>> codeSetCodeUpdatePair in codesUpdate)
            {
                // One fact is raised per code set, listing every code recorded for it.
                DomainFacts.Raise(new ResourceCodeAllocationUpdated(projectId, codeSetCodeUpdatePair.Value.ToArray(), codeSetCodeUpdatePair.Key));
            }
            return new UpdateResourcesResponse();
        }

        /// <summary>
        /// Reads only the first allocation the code set returns for the resource. With none it
        /// returns true. When that allocation is the requested code it returns false. Otherwise it
        /// removes the resource from that other code and adds it to the list to report, then
        /// returns true. Example: r1 on code B, request for code C: r1 leaves B, B is reported, and
        /// the caller adds r1 to C.
        /// </summary>
        private static bool TryRemoveResourceAllocation(UpdateResourceCodeAllocationRequestDto request, ICodeSet codeSet, Guid codeId, ICollection<ICode> codesToUpdate)
        {
            ICodeAllocation codeAllocation = codeSet.GetResourceAllocations(request.ResourceId).FirstOrDefault();
            if (codeAllocation == null)
            {
                return true;
            }

            if (codeAllocation.Code.Id == codeId)
            {
                return false;
            }
            codeAllocation.Code.RemoveResourceId(request.ResourceId);
            codesToUpdate.Add(codeAllocation.Code);
            return true;
        }
    }
}
