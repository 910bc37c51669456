/*
 * Routes take-off set commands for the current project to four domain services. The creation
 * service handles plain create, create with details and paste; the deletion service handles
 * removal; the reinsert service handles reinsertion; the update service handles fields, name,
 * description, reference name and the define-usage check. Each command's response is the domain
 * service's return value, passed back unchanged. AreDefinesInUse calls the update service directly
 * and builds its own response from the result.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Dtos.TakeOffs.Query;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.TakeOffSets;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    /// <summary>
    /// Command endpoints for take-off sets. Each command runs one domain-service call in its own
    /// unit of work for the current context's project; AreDefinesInUse only reads.
    /// </summary>
    public class TakeOffSetCommandService : CommandServiceBase, ITakeOffSetCommandService
    {
        private readonly ICurrentContext _currentContext;
        private readonly ITakeOffSetCreationDomainService _takeOffSetCreationDomainService;
        private readonly ITakeOffSetDeletionDomainService _takeOffSetDeletionDomainService;
        private readonly ITakeOffSetReinsertDomainService _takeOffSetReinsertDomainService;
        private readonly ITakeOffSetUpdateDomainService _takeOffSetUpdateDomainService;

        /// <summary>
        /// The first two arguments go to CommandServiceBase, and the current context and the four
        /// domain services are stored here.
        /// </summary>
        public TakeOffSetCommandService(Func<IUnitOfWork> unitOfWorkFactory,
                                        ILockManager lockManager,
                                        ICurrentContext currentContext,
                                        ITakeOffSetCreationDomainService takeOffSetCreationDomainService,
                                        ITakeOffSetDeletionDomainService takeOffSetDeletionDomainService,
                                        ITakeOffSetReinsertDomainService takeOffSetReinsertDomainService,
                                        ITakeOffSetUpdateDomainService takeOffSetUpdateDomainService) : base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
            _takeOffSetCreationDomainService = takeOffSetCreationDomainService;
            _takeOffSetDeletionDomainService = takeOffSetDeletionDomainService;
            _takeOffSetReinsertDomainService = takeOffSetReinsertDomainService;
            _takeOffSetUpdateDomainService = takeOffSetUpdateDomainService;
        }

        public AddTakeOffSetResponse AddTakeOffSet(AddTakeOffSetRequest request)
        {
            // The request is not read here: a set is created from the project id alone.
            // AddTakeOffSetWithDetails below passes its request through instead.
            return ExecuteWork(() => _takeOffSetCreationDomainService.Create(_currentContext.ProjectId));
        }

        public AddTakeOffSetWithDetailsResponse AddTakeOffSetWithDetails(CreateTakeOffSetRequest request)
        {
            return ExecuteWork(() => _takeOffSetCreationDomainService.Create(_currentContext.ProjectId, request));
        }

        public RemoveTakeOffSetsResponse RemoveTakeOffSets(RemoveTakeOffSetsRequest request)
        {
            // Ids are passed on as received, with no check here for empty, unknown or repeated
            // ids.
            return ExecuteWork(() => _takeOffSetDeletionDomainService.RemoveTakeOffSets(_currentContext.ProjectId, request.Ids));
        }

        public ReInsertTakeOffSetsResponse ReInsertTakeOffSets(ReInsertTakeOffSetsRequest request)
        {
            // The reinsert models go to the reinsert service as received, together with the
            // project id from the context.
            return ExecuteWork(() => _takeOffSetReinsertDomainService.FromReinsertModel(_currentContext.ProjectId, request.TakeOffSetReinsertModels));
        }

        public PasteTakeOffSetsResponse PasteTakeOffSets(PasteTakeOffSetsRequest request)
        {
            // Paste requests are handled by the creation service, not by a separate paste service.
            return ExecuteWork(() => _takeOffSetCreationDomainService.PasteTakeOffSets(_currentContext.ProjectId, request.TakeOffSetPasteRequests));
        }

        public UpdateTakeOffSetsResponse UpdateFields(UpdateTakeOffSetsRequest request)
        {
            // Unlike the other updates, this one wraps the whole request together with the current
            // context in a RequestBase. The domain service therefore gets the context itself
            // rather than a project id picked out here.
            return ExecuteWork(() => _takeOffSetUpdateDomainService.UpdateFields(new RequestBase<UpdateTakeOffSetsRequest>(request, _currentContext)));
        }

        public UpdateNameResponse UpdateName(UpdateNameRequest request)
        {
            // Name, description and reference-name updates each pass the project id plus a list of
            // per-set changes taken from the request.
            return ExecuteWork(() => _takeOffSetUpdateDomainService.UpdateName(_currentContext.ProjectId, request.UpdateNameRequests));
        }

        public UpdateDescriptionResponse UpdateDescription(UpdateDescriptionRequest request)
        {
            return ExecuteWork(() => _takeOffSetUpdateDomainService.UpdateDescription(_currentContext.ProjectId, request.UpdateDescriptionRequests));
        }

        public UpdateReferenceNameResponse UpdateReferenceName(UpdateReferenceNameRequest request)
        {
            // This is the only update that also passes the client id from the context. Its changes
            // are read from the request property named UpdateDescriptionRequests.
            return ExecuteWork(() => _takeOffSetUpdateDomainService.UpdateReferenceName(_currentContext.ProjectId, _currentContext.ClientId, request.UpdateDescriptionRequests));
        }

        public AreDefinesInUseResponse AreDefinesInUse(AreDefinesInUseRequest request)
        {
            // ToArray enumerates the returned sequence once. Any and the response then see the
            // same items, and the sequence is not run twice.
            var definesInUse = _takeOffSetUpdateDomainService.AreDefinesInUse(_currentContext.ProjectId, request.DefinesByTakeOffSetId).ToArray();
            // The flag is true when at least one define is in use. For example, three results give
            // (true, those three); none give (false, an empty array).
            return new AreDefinesInUseResponse(definesInUse.Any(), definesInUse);
        }
    }
}
