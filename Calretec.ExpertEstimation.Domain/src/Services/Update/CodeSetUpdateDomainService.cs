/*
 * Applies batched edits to the code sets of one project: name, description, the
 * ValuesCalculatedBasedOnSpreadResults setting, inherit-allocations mode and reference. Each
 * method returns an empty response at once when its request list is null or empty, so nothing is
 * loaded. Otherwise it loads the project's CodeSets aggregate for writing through the unit of work
 * held by the base class and applies every entry in order. The responses carry no data, so callers
 * cannot tell from them which entries were applied.
 */
using Calretec.ExpertEstimation.Domain.Entities.CodeSetAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Interfaces.CodeSets;
using Calretec.ExpertEstimation.WebServices.CodeSet;
using Serilog;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public class CodeSetUpdateDomainService : DomainServiceThatWritesAggregates, ICodeSetUpdateDomainService
    {
        /// <summary>
        /// Source of the project's CodeSets aggregate, loaded with GetForWrite and the inherited
        /// UnitOfWork.
        /// </summary>
        private readonly ICodeSetRepository _codeSetRepository;

        /// <summary>
        /// The unit of work goes to the base class, which exposes it as UnitOfWork for the
        /// repository calls below.
        /// </summary>
        public CodeSetUpdateDomainService(
            IUnitOfWork unitOfWork,
            ICodeSetRepository codeSetRepository
            ) : base(unitOfWork)
        {
            _codeSetRepository = codeSetRepository;
        }

        public UpdateNameResponse UpdateName(Guid projectId, UpdateCodeSetNameRequest request)
        {
            if (request.UpdateNameRequests == null || request.UpdateNameRequests.Count == 0)
            {
                return new UpdateNameResponse();
            }

            CodeSets codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);

            foreach (UpdateCodeSetNameRequestDto updateNameRequest in request.UpdateNameRequests)
            {
                // Unlike the other methods, this one does not look the code set up itself. The
                // project and code set Id go straight to the aggregate, so a missing Id is handled
                // by ChangeCodeSetName and not by logging in this loop.
                codeSets.ChangeCodeSetName(projectId, updateNameRequest.Id, updateNameRequest.Name);
            }

            return new UpdateNameResponse();

        }

        public UpdateDescriptionResponse UpdateDescription(Guid projectId, UpdateCodeSetDescriptionRequest request)
        {
            if (request.UpdateDescriptionRequests == null || request.UpdateDescriptionRequests.Count == 0)
            {
                return new UpdateDescriptionResponse();
            }

            var codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);

            foreach (var updateDescriptionRequest in request.UpdateDescriptionRequests)
            {
                // SingleOrDefault yields null when no code set has the Id, and it throws
                // InvalidOperationException if more than one does.
                var codeSet = codeSets.Items.SingleOrDefault(i => i.Id == updateDescriptionRequest.Id);
                // An unknown Id is logged with Serilog and skipped. The loop goes on, so the
                // remaining entries are still applied.
                if (codeSet == null)
                {
                    Log.Error("CodeSet '{CodeSetId}' not found", updateDescriptionRequest.Id);
                }
                else
                {
                    codeSet.SetDescription(projectId, updateDescriptionRequest.Description);
                }
            }

            return new UpdateDescriptionResponse();

        }

        public UpdateValuesCalculatedBasedOnSpreadResultsResponse UpdateValuesCalculatedBasedOnSpreadResults(Guid projectId, UpdateCodeSetValuesCalculatedBasedOnSpreadResultsRequest request)
        {
            if (request.UpdateValuesCalculatedBasedOnSpreadResultsRequests == null || request.UpdateValuesCalculatedBasedOnSpreadResultsRequests.Count == 0)
            {
                return new UpdateValuesCalculatedBasedOnSpreadResultsResponse();
            }

            var codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);

            // This follows the same lookup, log and apply pattern as UpdateDescription. If two
            // entries share one Id, both are applied in list order, so the later value is set
            // last.
            foreach (var updateDescriptionRequest in request.UpdateValuesCalculatedBasedOnSpreadResultsRequests)
            {
                var codeSet = codeSets.Items.SingleOrDefault(i => i.Id == updateDescriptionRequest.Id);
                if (codeSet == null)
                {
                    Log.Error("CodeSet '{CodeSetId}' not found", updateDescriptionRequest.Id);
                }
                else
                {
                    codeSet.SetValuesCalculatedBasedOnSpreadResults(projectId, updateDescriptionRequest.ValuesCalculatedBasedOnSpreadResults);
                }
            }

            return new UpdateValuesCalculatedBasedOnSpreadResultsResponse();
        }

        public UpdateInheritAllocationsModeResponse UpdateInheritAllocationsModeResults(Guid projectId, UpdateCodeSetInheritAllocationsModeRequest request)
        {
            if (request.UpdateInheritAllocationsModeRequests == null || request.UpdateInheritAllocationsModeRequests.Count == 0)
            {
                return new UpdateInheritAllocationsModeResponse();
            }

            // The aggregate is loaded only after the empty check, so an empty request makes no
            // repository call.
            var codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);

            foreach (var updateDescriptionRequest in request.UpdateInheritAllocationsModeRequests)
            {
                var codeSet = codeSets.Items.SingleOrDefault(i => i.Id == updateDescriptionRequest.Id);
                if (codeSet == null)
                {
                    Log.Error("CodeSet '{CodeSetId}' not found", updateDescriptionRequest.Id);
                }
                else
                {
                    codeSet.SetInheritAllocationsMode(projectId, updateDescriptionRequest.InheritAllocationsMode);
                }
            }

            return new UpdateInheritAllocationsModeResponse();

        }

        public UpdateReferenceResponse UpdateReference(Guid projectId, UpdateCodeSetReferenceRequest request)
        {
            if (request.UpdateReferenceRequests == null || request.UpdateReferenceRequests.Count == 0)
            {
                return new UpdateReferenceResponse();
            }

            var codeSets = _codeSetRepository.GetForWrite(projectId, UnitOfWork);

            foreach (var setReference in request.UpdateReferenceRequests)
            {
                var codeSet = codeSets.Items.SingleOrDefault(i => i.Id == setReference.Id);
                if (codeSet == null)
                {
                    Log.Error("CodeSet '{CodeSetId}' not found", setReference.Id);
                }
                else
                {
                    // Entries are applied one by one, so if a later SetReference call throws,
                    // earlier code sets in the loaded aggregate have already been changed.
                    codeSet.SetReference(projectId, setReference.Reference);
                }
            }

            return new UpdateReferenceResponse();

        }

    }
}
