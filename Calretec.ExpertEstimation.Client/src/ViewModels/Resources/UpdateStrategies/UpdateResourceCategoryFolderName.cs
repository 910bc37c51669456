/*
 * Renames resource category folders when their name field is edited. It runs one rename operation
 * per folder, each with the new name at the same index, on the operation handler obtained for the
 * lock scope.
 */
using System;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Dtos.Resources;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.UpdateStrategies
{
    /// <summary>
    /// A category folder's typed name, sent for each folder as a rename operation of the screen's
    /// handler.
    /// </summary>
    [UpdateStrategy(typeof(ResourceCategoryFolderFields), ResourceCategoryFolderFields.Name)]
    public class UpdateResourceCategoryFolderName : UpdateStrategy<FolderItemViewModel, ResourceCategoryFolderFields>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly RenameCategoryFolderOperation.Factory _renameOperationFactory;

        public UpdateResourceCategoryFolderName(IClientEventBroker clientEventBroker, RenameCategoryFolderOperation.Factory renameOperationFactory)
        {
            _clientEventBroker = clientEventBroker;
            _renameOperationFactory = renameOperationFactory;
        }

        public override void Update(Guid lockScope, FolderItemViewModel[] items, ResourceCategoryFolderFields field, object[] values, object[] oldValues)
        {
            var operationRequest = new OperationHandlerClientRequest(lockScope);
            // The request is published to obtain the handler for lockScope. Its OperationHandler
            // is used straight afterwards, so the code relies on the publish filling it in before
            // it returns.
            _clientEventBroker.PublishClientRequest(operationRequest, true);
            // values is indexed alongside items, so it must have at least as many entries. Each
            // value is cast to string: a null name passes through, but any non-string value
            // throws.
            for (var index = 0; index < items.Length; index++)
            {
                operationRequest.OperationHandler.Execute(_renameOperationFactory(lockScope, items[index].Id, (string)values[index]));
            }
        }
    }
}
