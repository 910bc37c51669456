/*
 * Creates a category folder under a given parent through the resource command service, then
 * publishes a client message with the lock scope and the new folder's id. The undo step is a
 * RemoveCategoryFolderOperation for that single id, so it can only be built after the server has
 * answered with the id. Because that removal's own undo re-inserts the folder, a redo after an
 * undo goes through re-insertion rather than another AddCategoryFolder call.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    /// <summary>
    /// Adds a category folder under the given parent folder. Undo removes the folder the server
    /// created.
    /// </summary>
    public class AddCategoryFolderOperation : ReversibleOperationBase
    {
        /// <summary>
        /// Callers supply only the lock scope and the parent folder id; the service, event broker
        /// and removal factory taken by the constructor are not part of this signature.
        /// </summary>
        public delegate AddCategoryFolderOperation Factory(Guid lockScope, Guid parentId);

        private readonly IResourceCommandService _resourceCommandService;
        private readonly IClientEventBroker _clientEventBroker;
        private readonly RemoveCategoryFolderOperation.Factory _removeCategoryFolderOperationFactory;
        private readonly Guid _parentId;

        public AddCategoryFolderOperation(IResourceCommandService resourceCommandService,
            RemoveCategoryFolderOperation.Factory removeCategoryFolderOperationFactory,
            IClientEventBroker clientEventBroker,
            Guid lockScope,
            Guid parentId) : base(lockScope)
        {
            _resourceCommandService = resourceCommandService;
            _clientEventBroker = clientEventBroker;
            _removeCategoryFolderOperationFactory = removeCategoryFolderOperationFactory;
            _parentId = parentId;
        }

        public override ReversibleOperationResult OnExecute()
        {
            var response = _resourceCommandService.AddCategoryFolder(new AddCategoryFolderRequest
            {
                ParentId = _parentId,
                LockScope = LockScope
            });
            // The explorer of this lock scope focuses the new folder.
            _clientEventBroker.PublishClientMessage(new ResourceCategoryFolderAddedClientMessage(LockScope, response.NewFolder.Id));

            // The new id is wrapped in a one-element array to fit the removal factory's Guid[]
            // parameter.
            return new ReversibleOperationResult(_removeCategoryFolderOperationFactory(LockScope, new[] { response.NewFolder.Id }));
        }
    }
}
