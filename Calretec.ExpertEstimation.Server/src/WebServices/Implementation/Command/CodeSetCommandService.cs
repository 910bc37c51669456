/*
 * Exposes code-set commands for the current project: adding, removing, re-inserting, pasting and
 * updating fields of code sets. Each public method passes the current project id and the request
 * unchanged to one domain service. It returns that service's response, with the single call
 * wrapped in ExecuteWork from the base class.
 */
using System;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Domain.Services.Paste;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.CodeSet;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    public partial class CodeSetCommandService : CommandServiceBase, ICodeSetCommandService
    {
        private readonly ICurrentContext _currentContext;
        private readonly ICodeSetDeletionDomainService _codeSetDeletionDomainService;
        private readonly ICodeSetUpdateDomainService _codeSetUpdateDomainService;
        private readonly ICodeSetCreationDomainService _codeSetCreationDomain;
        private readonly ICodeSetReInsertDomainService _codeSetReInsertDomainService;

        /// <summary>
        /// Each injected domain service covers one group of commands: creation, deletion,
        /// re-insertion, paste, or the field updates. All are kept for the lifetime of this
        /// instance.
        /// </summary>
        public CodeSetCommandService(ICurrentContext currentContext, Func<IUnitOfWork> unitOfWorkFactory, ICodeSetDeletionDomainService codeSetDeletionDomainService, ICodeSetUpdateDomainService codeSetUpdateDomainService, ICodeSetCreationDomainService codeSetCreationDomain, ICodeSetReInsertDomainService codeSetReInsertDomainService, ICodeSetPasteDomainService codeSetPasteDomainService, ILockManager lockManager)
            : base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
            _codeSetDeletionDomainService = codeSetDeletionDomainService;
            _codeSetUpdateDomainService = codeSetUpdateDomainService;
            _codeSetCreationDomain = codeSetCreationDomain;
            _codeSetReInsertDomainService = codeSetReInsertDomainService;
            _codeSetPasteDomainService = codeSetPasteDomainService;
        }

        /// <summary>
        /// The project id comes from the current context, not from the request, so every command
        /// here targets the context's project.
        /// </summary>
        public AddCodeSetResponse AddCodeSet(AddCodeSetRequest request)
        {
            return ExecuteWork(() => _codeSetCreationDomain.Create(_currentContext.ProjectId, request));
        }

        public RemoveCodeSetsResponse RemoveCodeSets(RemoveCodeSetsRequest request)
        {
            return ExecuteWork(() => _codeSetDeletionDomainService.RemoveCodeSets(_currentContext.ProjectId, request));
        }

        /// <summary>
        /// Re-insertion goes through the re-insert service's FromReInsertModel, and its result is
        /// returned as the response without further mapping.
        /// </summary>
        public ReInsertCodeSetsResponse ReInsertCodeSets(ReinsertCodeSetsRequest request)
        {
            return ExecuteWork(() => _codeSetReInsertDomainService.FromReInsertModel(_currentContext.ProjectId, request));
        }

        /// <summary>
        /// Name, description, reference, spread-results and inherit-allocations changes all go
        /// through the same update domain service, each as its own call with its own request type.
        /// </summary>
        public UpdateNameResponse UpdateName(UpdateCodeSetNameRequest request)
        {
            return ExecuteWork(() => _codeSetUpdateDomainService.UpdateName(_currentContext.ProjectId, request));
        }

        public UpdateDescriptionResponse UpdateDescription(UpdateCodeSetDescriptionRequest request)
        {
            return ExecuteWork(() => _codeSetUpdateDomainService.UpdateDescription(_currentContext.ProjectId, request));
        }

        public UpdateReferenceResponse UpdateReference(UpdateCodeSetReferenceRequest request)
        {
            return ExecuteWork(() => _codeSetUpdateDomainService.UpdateReference(_currentContext.ProjectId, request));
        }

        public UpdateValuesCalculatedBasedOnSpreadResultsResponse UpdateValuesCalculatedBasedOnSpreadResults(UpdateCodeSetValuesCalculatedBasedOnSpreadResultsRequest request)
        {
            return ExecuteWork(() => _codeSetUpdateDomainService.UpdateValuesCalculatedBasedOnSpreadResults(_currentContext.ProjectId, request));
        }

        public UpdateInheritAllocationsModeResponse UpdateInheritAllocationsModeResults(UpdateCodeSetInheritAllocationsModeRequest request)
        {
            return ExecuteWork(() => _codeSetUpdateDomainService.UpdateInheritAllocationsModeResults(_currentContext.ProjectId, request));
        }

        /// <summary>
        /// Like the other commands, pasting is a single domain call inside ExecuteWork, so any lock
        /// or unit-of-work handling is whatever the base class applies to that one call.
        /// </summary>
        public CodeSetsPasteResponse PasteCodeSets(PasteCodeSetsRequest request)
        {
            return ExecuteWork(() => _codeSetPasteDomainService.PasteCodeSets(_currentContext.ProjectId, request));
        }
    }
}
