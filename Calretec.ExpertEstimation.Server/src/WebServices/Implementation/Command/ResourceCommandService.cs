/*
 * Routes resource and resource-folder commands from the web service contract to the domain
 * services that do the work. Every public method wraps one domain call in a delegate and hands it
 * to ExecuteWork, inherited from CommandServiceBase, which is built from the unit-of-work factory
 * and lock manager. The project id is taken from the injected current context rather than from the
 * request. Create, clone, paste, reinsert and folder-creation calls go to the creation services;
 * edits, Excel links, unit-per-unit rows, durations and cost-estimate lines go to the update
 * service; deletions go to the deletion service; and substitution and restore go to the
 * substitution service.
 */
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Dtos.Locks;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Enums.Resources;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security.Resources.ResourceExplorer;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;
using System;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
	/// <summary>
	/// Holds no mutable state of its own, so each call is independent apart from whatever the
	/// context and domain services carry between calls.
	/// </summary>
	public class ResourceCommandService : CommandServiceBase, IResourceCommandService
    {
        /// <summary>
        /// Supplies ProjectId to every command except RestoreResources. It is read inside each
        /// delegate, so the value used is the one current when ExecuteWork runs the delegate.
        /// </summary>
        private readonly ICurrentContext _currentContext;
        /// <summary>
        /// Used for add and clone when the resource is not a group resource.
        /// </summary>
        private readonly Domain.Services.Creation.IBaseResourceCreationDomainService _baseResourceCreationService;
        /// <summary>
        /// Used for add and clone when the resource type is Group.
        /// </summary>
        private readonly Domain.Services.Creation.IGroupResourceCreationDomainService _groupResourceCreationDomainService;
        /// <summary>
        /// Handles linked-resource adds, paste, reinsert and category-folder creation, as opposed
        /// to the type-specific add and clone services.
        /// </summary>
        private readonly Domain.Services.Creation.IResourceCreationDomainService _resourceCreationDomainService;
        private readonly Domain.Services.Update.IResourceUpdateDomainService _resourceUpdateDomainService;
        private readonly Domain.Services.Deletion.IResourceDeletionDomainService _resourceDeletionDomainService;
        private readonly Domain.Services.Update.IResourceSubstitutionDomainService _resourceSubstitutionDomainService;

        
        /// <summary>
        /// unitOfWorkFactory and lockManager go to the base class, whose LockManager property is
        /// what SubstituteResource reads. The remaining services are kept in the fields below.
        /// </summary>
        public ResourceCommandService(
            // Context
            ICurrentContext currentContext,
            // CrudDomainServices
			Domain.Services.Creation.IBaseResourceCreationDomainService baseResourceCreationService,
            Domain.Services.Creation.IGroupResourceCreationDomainService groupResourceCreationDomainService,
			Domain.Services.Creation.IResourceCreationDomainService resourceCreationDomainService,
	        Domain.Services.Update.IResourceUpdateDomainService resourceUpdateDomainService,
            Domain.Services.Deletion.IResourceDeletionDomainService resourceDeletionDomainService,
            Domain.Services.Update.IResourceSubstitutionDomainService resourceSubstitutionDomainService,
            // Infrastructure
            Func<Domain.Interfaces.IUnitOfWork> unitOfWorkFactory,
		    Domain.Locking.ILockManager lockManager) : base(unitOfWorkFactory, lockManager)
        {
            _currentContext = currentContext;
	        _baseResourceCreationService = baseResourceCreationService;
            _groupResourceCreationDomainService = groupResourceCreationDomainService;
	        _resourceCreationDomainService = resourceCreationDomainService;
	        _resourceUpdateDomainService = resourceUpdateDomainService;
			_resourceDeletionDomainService = resourceDeletionDomainService;
            _resourceSubstitutionDomainService = resourceSubstitutionDomainService;
        }

		#region IResourceCommandService members

        /// <summary>
        /// Of the commands here, this is the only one that carries a Privilege attribute.
        /// </summary>
        [Privilege(typeof(AddResourcePrivilege))]
		public AddResourceWithDtoResponse AddResourceWithDto(AddResourceWithDtoRequest request)
		{
			return ExecuteWork(() =>
			{
				// Group resources also pass GroupResourceCostEstimateMode from the same DTO. For
				// any other resource type, that mode is not forwarded.
				return request.NewResource.ResourceType == ResourceType.Group
					? _groupResourceCreationDomainService.AddResource(_currentContext.ProjectId, request.NewResource,
						request.NewResource.GroupResourceCostEstimateMode, request.LockScope)
					: _baseResourceCreationService.AddResource(_currentContext.ProjectId, request.NewResource, request.LockScope);
			});
        }

        public BulkRenameResourceResponse BulkRenameResource(BulkRenameResourceRequest request)
        {
            // Passes the whole list of rename requests in one call and supplies no LockScope,
            // unlike Add and Clone.
            return ExecuteWork(() => _resourceUpdateDomainService.BulkRenameResource(_currentContext.ProjectId, request.BulkRenameRequests));
        }

        public CloneResourceWithDtoResponse CloneResourceWithDto(CloneResourceWithDtoRequest request)
		{
			return ExecuteWork(() =>
			{
				// The service is chosen from the type on the supplied DTO, not from the resource
				// named by SourceResourceId. A group DTO cloned from a non-group source therefore
				// still goes to the group service.
				return request.Resource.ResourceType == ResourceType.Group
					? _groupResourceCreationDomainService.CloneResource(_currentContext.ProjectId, request.SourceResourceId, request.Resource, request.LockScope)
					: _baseResourceCreationService.CloneResource(_currentContext.ProjectId, request.SourceResourceId, request.Resource, request.LockScope);
			});
        }

        public AddFromLinkedResourceResponse AddFromLinkedResource(AddFromLinkedResourceRequest request)
        {
            return ExecuteWork(() =>
            {
                // Two projects are involved: the resource is read from
                // LinkedProjectId/LinkedResourceId and added to the current context's project.
                return _resourceCreationDomainService.AddFromLinkedResource(
                    _currentContext.ProjectId,
                    request.LinkedProjectId,
                    request.LinkedResourceId);
            });
        }

        public ResourcePasteResponse Paste(Calretec.ExpertEstimation.WebServices.Resource.PasteRequest request)
        {
            return ExecuteWork(() =>
            {
                // Resources, new global defines, take-off sets and code sets all go in one call,
                // so they share one ExecuteWork. The boolean flag is forwarded unchanged for the
                // domain service to act on.
                return _resourceCreationDomainService.Paste(
                    _currentContext.ProjectId,
                    request.Resources,
                    request.NewGlobalDefines,
                    request.NewTakeOffSets,
                    request.CodeSets,
                    request.CostEstimateLineCountMustMatchExistingData,
                    request.LockScope);
            });
        }

        public UpdateBaseResourceBaseRateLinkToExcelCellResponse UpdateBaseResourceBaseRateLinkToExcelCell(UpdateBaseResourceBaseRateLinkToExcelCellRequest request)
        {
            return ExecuteWork(() =>
            {
                // The base-rate and sell-rate link and unlink commands below are four separate
                // entry points, each forwarding its request list to the matching update-service
                // method.
                return _resourceUpdateDomainService.UpdateBaseResourceBaseRateLinkToExcelCell(_currentContext.ProjectId, request.Requests);
            });
        }

        public UpdateBaseResourceSellRateLinkToExcelCellResponse UpdateBaseResourceSellRateLinkToExcelCell(UpdateBaseResourceSellRateLinkToExcelCellRequest request)
        {
            return ExecuteWork(() =>
            {
                return _resourceUpdateDomainService.UpdateBaseResourceSellRateLinkToExcelCell(_currentContext.ProjectId, request.Requests);
            });
        }

        public SyncLinkedBaseResourceRatesResponse SyncLinkedBaseResourceRates(SyncLinkedBaseResourceRatesRequest request)
        {
            return ExecuteWork(() =>
            {
                // Base-rate and sell-rate sync requests go in a single call with the lock scope,
                // unlike the separate link and unlink commands, which take no lock scope.
                return _resourceUpdateDomainService.SyncLinkedBaseResourceRates(_currentContext.ProjectId, request.LockScope, request.BaseRateRequests, request.SellRateRequests);
            });
        }

        public UpdateBaseResourceBaseRateUnlinkFromExcelCellResponse UpdateBaseResourceBaseRateUnlinkFromExcelCell(UpdateBaseResourceBaseRateUnlinkFromExcelCellRequest request)
        {
            return ExecuteWork(() =>
            {
                // Unlinking takes the same shape of request list as linking but calls a distinct
                // domain method.
                return _resourceUpdateDomainService.UpdateBaseResourceBaseRateUnlinkFromExcelCell(_currentContext.ProjectId, request.Requests);
            });
        }

        public UpdateBaseResourceSellRateUnlinkFromExcelCellResponse UpdateBaseResourceSellRateUnlinkFromExcelCell(UpdateBaseResourceSellRateUnlinkFromExcelCellRequest request)
        {
            return ExecuteWork(() =>
            {
                return _resourceUpdateDomainService.UpdateBaseResourceSellRateUnlinkFromExcelCell(_currentContext.ProjectId, request.Requests);
            });
        }

        public UpdateResponse Update(UpdateRequest request)
        {
            return ExecuteWork(() =>
            {
                // The lock scope is passed alongside the batch of update requests, so the whole
                // batch is handled in one delegate.
                return _resourceUpdateDomainService.Update(_currentContext.ProjectId, request.LockScope, request.Requests);
            });
        }

		public DeleteResourcesResponse Delete(DeleteRequest request)
		{
			return ExecuteWork(() =>
			{
				// Passes only the ids to remove. RecursiveDelete below takes the same shape of
				// input but calls a different domain method.
				return _resourceDeletionDomainService.DeleteResources(_currentContext.ProjectId, request.IdsToRemove);
			});
		}

		public RecursiveDeleteResourcesResponse RecursiveDelete(RecursiveDeleteRequest request)
		{
			return ExecuteWork(() =>
			{
				return _resourceDeletionDomainService.RecursiveDelete(_currentContext.ProjectId, request.IdsToRemove);
			});
		}

		public ReInsertResourcesResponse ReInsert(ReInsertRequest request)
		{
			return ExecuteWork(() =>
			{
				// ReInsert takes reinsert models plus a LockScope. Compare ReInsertFolders, which
				// takes an UndoableOperationId instead.
				return _resourceCreationDomainService.ReInsert(_currentContext.ProjectId, request.ReinsertModels, request.LockScope);
			});
		}

	    public ResourceProrataResponse UpdateQuantity(UpdateResourceQuantityRequest request)
	    {
			return ExecuteWork(() =>
			{
				// The response type is ResourceProrataResponse, so a quantity change returns
				// prorata results rather than a plain update response.
				return _resourceUpdateDomainService.UpdateQuantity(_currentContext.ProjectId, request.UpdateQuantityRequests);
			});
		}

        public GroupResourceCostEstimatePasteResponse PasteCostEstimateLines(GroupResourceCostEstimatePasteRequest request)
        {
            return ExecuteWork(() =>
            {
                // The whole request object is forwarded, not selected properties. Any new fields
                // on the request reach the domain service without changing this method.
                return _resourceUpdateDomainService.PasteCostEstimateLines(_currentContext.ProjectId, request);
            });
        }

        public RevertCostEstimateLinesPasteResponse RevertCostEstimateLinesPaste(RevertCostEstimateLinesPasteRequest request)
        {
            return ExecuteWork(() =>
            {
                // Also forwards the full request, like the paste it reverts.
                return _resourceUpdateDomainService.RevertCostEstimateLinesPaste(_currentContext.ProjectId, request);
            });
        }

        public AddCategoryFolderResponse AddCategoryFolder(AddCategoryFolderRequest request)
        {
            return ExecuteWork(() =>
            {
                // Creates a folder under ParentId with a LockScope but no name.
                // CreateNamedCategoryFolder below takes a name and no LockScope.
                return _resourceCreationDomainService.CreateCategoryFolder(_currentContext.ProjectId, request.ParentId, request.LockScope);
            });
        }

        public CreateNamedCategoryFolderResponse CreateNamedCategoryFolder(CreateNamedCategoryFolderRequest request)
        {
            return ExecuteWork(() =>
            {
                return _resourceCreationDomainService.CreateNamedCategoryFolder(_currentContext.ProjectId, request.ParentId, request.Name);
            });
        }

        public DeleteFolderResponse DeleteFolder(DeleteFolderRequest request)
        {
            return ExecuteWork(() =>
            {
                // Takes folder ids only. Whatever happens to resources inside those folders is up
                // to the deletion service.
                return _resourceDeletionDomainService.DeleteResourceFolders(_currentContext.ProjectId, request.FolderIdsToDelete);
            });
        }

        public ReInsertFoldersResponse ReInsertFolders(ReInsertFoldersRequest request)
        {
            return ExecuteWork(() =>
            {
                // Keyed by UndoableOperationId rather than a lock scope, the same identifier type
                // RestoreResources uses.
                return _resourceCreationDomainService.ReInsertFolder(_currentContext.ProjectId, request.ReInsertModels, request.UndoableOperationId);
            });
        }

        public UpdateResourceCategoryNameResponse UpdateResourceFolderName(UpdateResourceFolderNameRequest request)
		{
			return ExecuteWork(() =>
			{
				// The response type names a category while the method and request name a folder.
				// The same FolderId/NewName pair is forwarded either way.
				return _resourceUpdateDomainService.UpdateCategoryFolderName(_currentContext.ProjectId, request.FolderId, request.NewName);
			});
		}

        public UpdateFolderAllocationResponse UpdateFolderAllocation(UpdateFolderAllocationRequest request)
        {
            return ExecuteWork(() =>
            {
                // Allocation changes carry a LockScope, like Update, and go as one batch.
                return _resourceUpdateDomainService.UpdateFolderAllocation(_currentContext.ProjectId, request.LockScope, request.Requests);
            });
        }

        public AddResourceUnitPerUnitResponse AddResourceUnitPerUnit(AddResourceUnitPerUnitRequest request)
		{
			return ExecuteWork(() =>
			{
                // Add and Update of unit-per-unit rows forward a single Request, while Remove and
                // Insert forward a Requests collection.
                return _resourceUpdateDomainService.AddResourceUnitPerUnit(_currentContext.ProjectId, request.Request);
			});
		}

		public RemoveResourceUnitPerUnitResponse RemoveResourceUnitPerUnit(RemoveResourceUnitPerUnitRequest request)
		{
			return ExecuteWork(() =>
			{
                return _resourceUpdateDomainService.RemoveResourceUnitPerUnit(_currentContext.ProjectId, request.Requests);
			});
		}

	    public InsertResourceUnitPerUnitResponse InsertResourceUnitPerUnit(InsertResourceUnitPerUnitRequest request)
	    {
		    return ExecuteWork(() =>
		    {
                return _resourceUpdateDomainService.InsertResourceUnitPerUnit(_currentContext.ProjectId, request.Requests);
		    });
	    }

	    public UpdateResourceUnitPerUnitResponse UpdateResourceUnitPerUnit(UpdateResourceUnitPerUnitRequest request)
	    {
			return ExecuteWork(() =>
			{
                return _resourceUpdateDomainService.UpdateResourceUnitPerUnit(_currentContext.ProjectId, request.Request);
			});
		}

        public UpdateResourceUnitPerUnitMultiplierResponse UpdateResourceUnitPerUnitMultiplier(UpdateResourceUnitPerUnitMultiplierRequest request)
        {
            return ExecuteWork(() =>
            {
                // Multiplier and comment updates are separate entry points, each taking one
                // request.
                return _resourceUpdateDomainService.UpdateResourceUnitPerUnitMultiplier(_currentContext.ProjectId, request.Request);
            });
        }

        public UpdateResourceUnitPerUnitCommentResponse UpdateResourceUnitPerUnitComment(UpdateResourceUnitPerUnitCommentRequest request)
        {
            return ExecuteWork(() =>
            {
                return _resourceUpdateDomainService.UpdateResourceUnitPerUnitComment(_currentContext.ProjectId, request.Request);
            });
        }

        public SubstituteResourceResponse SubstituteResource(SubstituteResourceRequest request)
        {
            // Locks are read from the base LockManager before ExecuteWork is entered, so they are
            // fetched outside the delegate and captured by the closure. The substitution service
            // receives them as an argument instead of a LockScope.
            var locks = LockManager.GetLocksForProject(_currentContext.ProjectId);

            return ExecuteWork(() =>
            {
                return _resourceSubstitutionDomainService.SubstituteResource(
                    _currentContext.ProjectId,
                    request.ResourceIdsToSubstitute,
                    request.ResourceToSubstitute,
                    locks);
            });
        }

        public RestoreResourcesResponse RestoreResources(RestoreResourcesRequest request)
        {
            return ExecuteWork(() =>
            {
                // The only command here that does not pass the context's project id. The undoable
                // operation id alone identifies what to restore.
                return _resourceSubstitutionDomainService.RestoreResources(request.UndoableOperationId);
            });
        }

        public UpdateDurationTypesResponse UpdateDurationTypes(UpdateDurationTypesRequest request)
        {
            return ExecuteWork(() =>
            {
                // Duration types and duration values are updated through separate commands, each
                // taking its own request list.
                return _resourceUpdateDomainService.UpdateDurationTypes(_currentContext.ProjectId, request.Requests);
            });
        }

        public UpdateDurationsResponse UpdateDurations(UpdateDurationsRequest request)
        {
            return ExecuteWork(() =>
            {
                return _resourceUpdateDomainService.UpdateDurations(_currentContext.ProjectId, request.Requests);
            });
        }

        public GroupResourceClearCostEstimateResponse ClearCostEstimateLines(GroupResourceClearCostEstimateRequest request)
        {
            return ExecuteWork(() =>
            {
                // Forwards the full request. RevertClearCostEstimateLines below takes its own
                // request type for the matching revert.
                return _resourceUpdateDomainService.ClearCostEstimateLines(_currentContext.ProjectId, request);
            });
        }

        public RevertClearCostEstimateLinesResponse RevertClearCostEstimateLines(RevertGroupResourceClearCostEstimateLinesRequest request)
        {
            return ExecuteWork(() =>
            {
                return _resourceUpdateDomainService.RevertClearCostEstimateLines(_currentContext.ProjectId, request);
            });
        }
        #endregion
    }
}
