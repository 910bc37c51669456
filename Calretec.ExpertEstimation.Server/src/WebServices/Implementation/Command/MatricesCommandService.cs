/*
 * Serves the matrix command operations of the web service layer. Each public method takes a
 * request object and wraps one call to an injected matrix or matrix-item domain service in a
 * lambda. It hands that lambda to ExecuteWork from CommandServiceBase and returns that call's
 * result as the response. The base class receives the unit-of-work factory and the lock manager,
 * so any work scoping or locking around a call belongs to ExecuteWork, not to these methods. The
 * project id, and the client id for some calls, come from the injected ICurrentContext and are
 * read only when the lambda runs.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Locking;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Matrices;
using Calretec.ExpertEstimation.WebServices.Shared.Responses;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    /// <summary>
    /// Every operation has the same shape: build a deferred delegate, let the base class run it,
    /// and return whatever the base class produces, with no logic of its own in between.
    /// </summary>
    public class MatricesCommandService : CommandServiceBase, IMatricesCommandService
    {
        /// <summary>
        /// Source of ProjectId and ClientId for every call. Because it is only dereferenced inside
        /// the lambdas, its values are taken at the moment ExecuteWork invokes the delegate, not at
        /// method entry.
        /// </summary>
        private readonly ICurrentContext _currentContext;
        /// <summary>
        /// The domain services are readonly and set once in the constructor, so concurrent requests
        /// on one instance share only these references and no per-call state held in this class.
        /// </summary>
        private readonly IMatrixCreationDomainService _matrixCreationDomainService;
        private readonly IMatrixDeletionDomainService _matrixDeletionDomainService;
        private readonly IMatrixReInsertDomainService _matrixReInsertDomainService;
        private readonly IMatrixUpdateDomainService _matrixUpdateDomainService;
        private readonly IMatrixDtoDomainService _matrixDtoDomainService;
        private readonly IMatrixItemCreationDomainService _matrixItemCreationDomainService;
        private readonly IMatrixItemDeletionDomainService _matrixItemDeletionDomainService;
        private readonly IMatrixItemUpdateDomainService _matrixItemUpdateDomainService;
        private readonly IMatrixAttributeUpdateDomainService _matrixAttributeUpdateDomainService;
        private readonly IMatrixDefineUpdateDomainService _matrixDefineUpdateDomainService;
        private readonly IMatrixCostEstimateTemplateUpdateDomainService _matrixCostEstimateTemplateUpdateDomainService;

        /// <summary>
        /// The unit-of-work factory and lock manager go only to the base constructor and are never
        /// stored here. Parameter order differs from field order, with the re-insert service
        /// between item creation and item deletion, which matters only when constructing the class
        /// by hand.
        /// </summary>
        public MatricesCommandService(Func<IUnitOfWork> unitOfWork,
                                      ICurrentContext currentContext,
                                      IMatrixCreationDomainService matrixCreationDomainService,
                                      IMatrixDeletionDomainService matrixDeletionDomainService,
                                      IMatrixUpdateDomainService matrixUpdateDomainService,
                                      IMatrixDtoDomainService matrixDtoDomainService,
                                      IMatrixItemCreationDomainService matrixItemCreationDomainService,
                                      IMatrixReInsertDomainService matrixReInsertDomainService,
                                      IMatrixItemDeletionDomainService matrixItemDeletionDomainService,
                                      IMatrixItemUpdateDomainService matrixItemUpdateDomainService,
                                      IMatrixAttributeUpdateDomainService matrixAttributeUpdateDomainService,
                                      IMatrixDefineUpdateDomainService matrixDefineUpdateDomainService,
                                      IMatrixCostEstimateTemplateUpdateDomainService matrixCostEstimateTemplateUpdateDomainService,
                                      ILockManager lockManager) : base(unitOfWork, lockManager)
        {
            // Assignments carry no checks, so a null dependency surfaces only when a method using
            // it runs its lambda.
            _currentContext = currentContext;
            _matrixCreationDomainService = matrixCreationDomainService;
            _matrixDeletionDomainService = matrixDeletionDomainService;
            _matrixUpdateDomainService = matrixUpdateDomainService;
            _matrixDtoDomainService = matrixDtoDomainService;
            _matrixItemCreationDomainService = matrixItemCreationDomainService;
            _matrixReInsertDomainService = matrixReInsertDomainService;
            _matrixItemDeletionDomainService = matrixItemDeletionDomainService;
            _matrixItemUpdateDomainService = matrixItemUpdateDomainService;
            _matrixAttributeUpdateDomainService = matrixAttributeUpdateDomainService;
            _matrixDefineUpdateDomainService = matrixDefineUpdateDomainService;
            _matrixCostEstimateTemplateUpdateDomainService = matrixCostEstimateTemplateUpdateDomainService;
        }

        public AddMatrixResponse AddMatrix(AddMatrixRequest request)
        {
            // Creation takes nothing from the request; the new matrix is scoped solely by the
            // current project id.
            return ExecuteWork(() => _matrixCreationDomainService.Create(_currentContext.ProjectId));
        }

        public RemoveMatricesResponse RemoveMatrices(RemoveMatricesRequest request)
        {
            // The ids to remove are forwarded as given, so handling of empty or duplicate ids is
            // left to the deletion service.
            return ExecuteWork(() => _matrixDeletionDomainService.DeleteMatrices(_currentContext.ProjectId, request.MatricesToRemove));
        }
                
        public ReInsertMatricesResponse ReInsertMatrices(ReInsertMatricesRequest request)
        {
            // Re-insert models from the request are passed unchanged to the re-insert service
            // under the current project.
            return ExecuteWork(() => _matrixReInsertDomainService.FromReInsertModel(_currentContext.ProjectId, request.MatricesToAdd));
        }

        public UpdateMatrixFieldsResponse UpdateFields(UpdateMatrixFieldsRequest request)
        {
            // CreateRequest builds the domain request from the current context inside the lambda,
            // so building it is also part of the work ExecuteWork runs.
            return ExecuteWork(() => _matrixUpdateDomainService.UpdateFields(request.CreateRequest(_currentContext)));
        }

        public UpdateNameResponse UpdateName(UpdateNameRequest request)
        {
            // Of the four matrix field updates, only the name update also passes the client id;
            // description, unit and default quantity are scoped by project id alone.
            return ExecuteWork(() => _matrixUpdateDomainService.UpdateName(_currentContext.ProjectId, _currentContext.ClientId, request.Requests));
        }

        public UpdateDescriptionResponse UpdateDescription(UpdateDescriptionRequest request)
        {
            // Like the unit and default quantity updates below, this forwards the request's
            // Requests collection with only the project id.
            return ExecuteWork(() => _matrixUpdateDomainService.UpdateDescription(_currentContext.ProjectId, request.Requests));
        }

        public UpdateUnitResponse UpdateUnit(UpdateUnitRequest request)
        {
            return ExecuteWork(() => _matrixUpdateDomainService.UpdateUnit(_currentContext.ProjectId, request.Requests));
        }

        public UpdateDefaultQuantityResponse UpdateDefaultQuantity(UpdateDefaultQuantityRequest request)
        {
            // Same pattern as UpdateUnit, routed to the default-quantity update on the matrix
            // update service.
            return ExecuteWork(() => _matrixUpdateDomainService.UpdateDefaultQuantity(_currentContext.ProjectId, request.Requests));
        }

        public AddMatrixItemResponse AddMatrixItem(AddMatrixItemRequest request)
        {
            // The nested dto is unpacked here: template name, then vertical and horizontal from
            // Location. A null MatrixItemDto or Location throws a NullReferenceException when the
            // delegate runs, inside ExecuteWork rather than before it.
            return ExecuteWork(() => _matrixItemCreationDomainService.Create(_currentContext.ProjectId,
                                                                             request.MatrixId,
                                                                             request.MatrixItemDto.MatrixCostEstimateTemplateName,
                                                                             request.MatrixItemDto.Location.Vertical,
                                                                             request.MatrixItemDto.Location.Horizontal,
                                                                             request.CostEstimateCalculationMode));
        }

        public AddMatrixItemsResponse AddMatrixItems(AddMatrixItemsRequest request)
        {
            // Batch form that calls a different Create overload on the same creation service with
            // the whole collection of item details.
            return ExecuteWork(() => _matrixItemCreationDomainService.Create(_currentContext.ProjectId, request.AddMatrixItemDetails));
        }

        public DeleteMatrixItemsResponse DeleteMatrixItems(DeleteMatrixItemsRequest request)
        {
            // Deletion is addressed by matrix id plus a list of item ids, both forwarded without
            // checks here.
            return ExecuteWork(() => _matrixItemDeletionDomainService.DeleteMatrixItems(_currentContext.ProjectId, request.MatrixId, request.MatrixItemIds));
        }

        public ReInsertMatrixItemsResponse ReInsertMatrixItems(ReinsertMatrixItemsRequest request)
        {
            // The explicit cast is checked at run time: if the request's collection does not
            // implement IEnumerable of MatrixItemReInsertModel, an InvalidCastException is thrown
            // inside the delegate. Re-insert goes through the creation service, not the re-insert
            // service used for whole matrices.
            return ExecuteWork(() => _matrixItemCreationDomainService.ReInsert(_currentContext.ProjectId, request.MatrixId, (IEnumerable<MatrixItemReInsertModel>)request.MatrixItemsToReinsert));
        }

        public UpdateMatrixItemNameResponse UpdateMatrixItemName(UpdateMatrixItemNameRequest request)
        {
            // The item is identified by its old name within the matrix, and the new name is passed
            // alongside, together with the client id.
            return ExecuteWork(() => _matrixItemUpdateDomainService.UpdateName(_currentContext.ProjectId,
                                                                               _currentContext.ClientId,
                                                                               request.MatrixId,
                                                                               request.OldMatrixItemName,
                                                                               request.NewMatrixItemName));
        }

        public UpdateMatrixItemVerticalResponse UpdateMatrixItemVertical(UpdateMatrixItemVerticalRequest request)
        {
            // Takes the item's Location and the new vertical value; the horizontal update below
            // mirrors this call with NewHorizontal.
            return ExecuteWork(() => _matrixItemUpdateDomainService.UpdateVertical(_currentContext.ProjectId,
                                                                                   _currentContext.ClientId,
                                                                                   request.MatrixId,
                                                                                   request.Location,
                                                                                   request.NewVertical));
        }

        public UpdateMatrixItemHorizontalResponse UpdateMatrixItemHorizontal(UpdateMatrixItemHorizontalRequest request)
        {
            // Counterpart of UpdateMatrixItemVertical, differing only in the domain method and the
            // new value passed.
            return ExecuteWork(() => _matrixItemUpdateDomainService.UpdateHorizontal(_currentContext.ProjectId,
                                                                                     _currentContext.ClientId,
                                                                                     request.MatrixId,
                                                                                     request.Location,
                                                                                     request.NewHorizontal));
        }

        public UpdateMatrixAttributeResponse UpdateMatrixAttribute(UpdateMatrixAttributeRequest request)
        {
            // Routed through the matrix-item update service's UpdateAttributeValue with the client
            // id, whereas SaveMatrixAttributes uses the separate attribute update service.
            return ExecuteWork(() => _matrixItemUpdateDomainService.UpdateAttributeValue(_currentContext.ProjectId,
                                                                                         _currentContext.ClientId,
                                                                                         request.MatrixId,
                                                                                         request.Requests));
        }

        public UpdateMatrixItemCostEstimateTemplateResponse UpdateMatrixItemCostEstimateTemplate(UpdateMatrixItemCostEstimateTemplateRequest request)
        {
            // Template changes for items are forwarded as a collection of update requests for one
            // matrix, without the client id.
            return ExecuteWork(() => _matrixItemUpdateDomainService.UpdateCostEstimateTemplate(_currentContext.ProjectId, request.MatrixId, request.UpdateRequests));
        }

        public SaveMatrixDefinesResponse SaveMatrixDefines(SaveMatrixDefinesRequest request)
        {
            // The matrix id is read from inside MatrixDefines and also passed beside the whole
            // object, so a null MatrixDefines throws when the delegate runs.
            return ExecuteWork(() => _matrixDefineUpdateDomainService.Update(_currentContext.ProjectId, request.MatrixDefines.MatrixId, request.MatrixDefines));
        }

        public PasteMatrixDefinesResponse PasteMatrixDefines(PasteMatrixDefinesRequest request)
        {
            // Paste passes only the defines and the project id; any target matrix must come from
            // within MatrixDefines.
            return ExecuteWork(() => _matrixDefineUpdateDomainService.Paste(_currentContext.ProjectId, request.MatrixDefines));
        }

        public PasteCostEstimateLinesResponse PasteCostEstimateLines(PasteCostEstimateLinesRequest request)
        {
            // Paste and RevertCostEstimateLinesPaste are a pair on the same template update
            // service, both keyed by project and matrix id.
            return ExecuteWork(() => _matrixCostEstimateTemplateUpdateDomainService.PasteCostEstimateLines(_currentContext.ProjectId, request.MatrixId, request.PasteRequest));
        }

        public RevertCostEstimateLinesPasteResponse RevertCostEstimateLinesPaste(RevertCostEstimateLinesPasteRequest request)
        {
            // The revert is driven by the paste responses carried in the request, forwarded
            // unchanged.
            return ExecuteWork(() => _matrixCostEstimateTemplateUpdateDomainService.RevertCostEstimateLinesPaste(_currentContext.ProjectId, request.MatrixId, request.PasteResponses));
        }

        public SaveResponse SaveMatrixAttributes(SaveMatrixAttributesRequest request)
        {
            // Unlike most methods here, the result type is the shared SaveResponse rather than an
            // operation-specific one.
            return ExecuteWork(() => _matrixAttributeUpdateDomainService.Update(_currentContext.ProjectId, request.MatrixAttributes));
        }

        public PasteMatricesResponse PasteMatrices(PasteMatricesRequest request)
        {
            // Clipboard paste of whole matrices is handled by the creation service, not an update
            // service.
            return ExecuteWork(() => _matrixCreationDomainService.PasteMatricesFromClipboard(_currentContext.ProjectId, request.PasteRequest));
        }

        public PasteAndUpdateMatricesResponse PasteAndUpdateMatrices(PasteAndUpdateMatricesRequest request)
        {
            // The paste request and the update request travel in one delegate, so both reach the
            // domain service within a single ExecuteWork call.
            return ExecuteWork(() => _matrixCreationDomainService.PasteAndUpdateMatricesFromClipboard(_currentContext.ProjectId, request.PasteRequest, request.UpdateRequest));
        }

        public UpdateMatrixItemFieldsResponse UpdateMatrixItems(UpdateMatrixItemFieldsRequest request)
        {
            // Item counterpart of UpdateFields: the request builds its domain request from the
            // current context inside the deferred lambda.
            return ExecuteWork(() => _matrixItemUpdateDomainService.UpdateFields(request.CreateRequest(_currentContext)));
        }

        public PasteMatrixItemResponse PasteMatrixItems(PasteMatrixItemRequest request)
        {
            // Item paste-and-update takes both the project and client id and the target matrix id,
            // and forwards the request list unchanged.
            return ExecuteWork(() => _matrixItemCreationDomainService.PasteAndUpdateMatrixItemsFromClipboard(_currentContext.ProjectId,
                                                                                                              _currentContext.ClientId,
                                                                                                              request.MatrixId,
                                                                                                              request.Requests));
        }
    }
}
