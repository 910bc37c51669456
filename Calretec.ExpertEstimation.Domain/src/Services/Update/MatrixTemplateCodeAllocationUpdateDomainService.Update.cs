/*
 * Applies a batch of requests that attach a code to a matrix template, or detach it, across a
 * project's code sets, and then raises one MatrixTemplateCodeAllocationUpdated fact per code set
 * with every code touched in it. Requests are sorted so that clears run before assignments. An
 * assignment first moves the template off whichever code currently holds it, and that code is also
 * listed for the fact. All changes go through the code sets loaded for writing with the service's
 * unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.JobpacExport;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.Code;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class MatrixTemplateCodeAllocationUpdateDomainService : DomainServiceThatWritesAggregates, IMatrixTemplateCodeAllocationUpdateDomainService
    {
        private readonly ICodeSetRepository _codeSetRepository;

        public MatrixTemplateCodeAllocationUpdateDomainService(ICodeSetRepository codeSetRepository, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
        }

        /// <summary>
        /// An empty request list returns an error response before any code sets are loaded.
        /// </summary>
        public UpdateMatrixTemplatesResponse Update(Guid projectId, List<UpdateMatrixTemplateCodeAllocationRequestDto> requests)
        {
            if (requests.IsNullOrEmpty())
            {
                return new UpdateMatrixTemplatesResponse
                    {
                        ErrorMessages = new List<global::Calretec.ExpertEstimation.Dtos.ResponseMessage> { new global::Calretec.ExpertEstimation.Dtos.ResponseMessage() { ErrorMessage = "No Requests to Update."} }
                    };
            }

            //Order the list so that we do the removals first as its impossible to have two matrix templates in the same matrix have the same code
            requests = requests.OrderBy(r => !r.ClearAllocation).ToList();

            CodeSets codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);
            // List of codes keyed by code set
            Dictionary<Guid, List<ICode>> codesToBePersisted = new Dictionary<Guid, List<ICode>>();
            // Clears come first here because OrderBy sorts the key false before true and keeps the
            // original order within each group.
            foreach (UpdateMatrixTemplateCodeAllocationRequestDto request in requests)
            {
                ICodeSet codeSet = codeSets.GetCodeSet(request.CodeSetId, true, $"in {request.GetType().Name}");
                ICode code = codeSet.GetCode(request.CodeId, true, $"in {request.GetType().Name}");

                // Codes are grouped by code set id. A code is appended once per request, so the
                // same code can appear more than once in a list.
                if (!codesToBePersisted.TryGetValue(codeSet.Id, out List<ICode> codesList))
                {
                    codesList = new List<ICode>();
                    codesToBePersisted.Add(codeSet.Id, codesList);
                }
                codesList.Add(code);

                if (request.ClearAllocation)
                {
                    // When clearing, the code is still listed in the fact even if it held no
                    // allocation for this template.
                    code.RemoveMatrixTemplateId(request.MatrixId, request.MatrixTemplateId);
                }
                else
                {
                    // Assigning only happens when the helper reports that the template is not
                    // already on this code. Otherwise the code is left unchanged but is still
                    // reported.
                    if (TryRemoveMatrixTemplateAllocation(request, codeSet, code.Id, codesList))
                    {
                        code.AddMatrixTemplateId(request.MatrixId, request.MatrixTemplateId);
                    }
                }
                
            }

            foreach (var kvp in codesToBePersisted)
            {
                // The array for each code set includes codes that lost the template as well as the
                // codes named in the requests.
                DomainFacts.Raise(new Facts.CodeAllocation.MatrixTemplateCodeAllocationUpdated(projectId, kvp.Value.ToArray(), kvp.Key));
            }

            return new UpdateMatrixTemplatesResponse();
        }

        /// <summary>
        /// Looks only at the first allocation returned for the matrix and template. It returns
        /// false only when that allocation already belongs to codeId. If another code holds it,
        /// that code loses the template and is added to codesToUpdate, so its change is raised too.
        /// </summary>
        private static bool TryRemoveMatrixTemplateAllocation(UpdateMatrixTemplateCodeAllocationRequestDto request, ICodeSet codeSet, Guid codeId, ICollection<ICode> codesToUpdate)
        {
            var currentMatrixTemplateAllocation = codeSet.GetMatrixTemplateAllocations(request.MatrixId, request.MatrixTemplateId).FirstOrDefault();
            if (currentMatrixTemplateAllocation == null)
            {
                return true;
            }

            if (currentMatrixTemplateAllocation.Code.Id == codeId)
            {
                // Meaning the code is already allocated to the Matrix Template
                return false;
            }

            currentMatrixTemplateAllocation.Code.RemoveMatrixTemplateId(request.MatrixId, request.MatrixTemplateId);
            codesToUpdate.Add(currentMatrixTemplateAllocation.Code);

            return true;
        }
    }
}
