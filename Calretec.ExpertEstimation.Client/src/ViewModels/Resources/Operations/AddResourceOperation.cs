/*
 * Adds one resource through the resource provider and returns, as its undo, an operation that
 * removes the new resource by its id. Before a group resource is added, the DTO's group cost
 * estimate mode is filled in from the user's permitted settings. Other resource types are sent as
 * given. The Factory delegate takes only the lock scope and the DTO.
 */
using System;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    public class AddResourceOperation : ReversibleOperationBase
    {
        private readonly RemoveResourcesOperation.Factory _removeOperationFactory;
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IResourceProvider _resourceProvider;
        private readonly IUserSettingsProvider _userSettingsProvider;
        private readonly ResourceDto _resourceDto;

        public AddResourceOperation(RemoveResourcesOperation.Factory removeOperationFactory, Guid lockScope, IClientEventBroker clientEventBroker, IResourceProvider resourceProvider, IUserSettingsProvider userSettingsProvider, ResourceDto resourceDto)
            : base(lockScope)
        {
            _removeOperationFactory = removeOperationFactory;
            _clientEventBroker = clientEventBroker;
            _resourceProvider = resourceProvider;
            _userSettingsProvider = userSettingsProvider;
            _resourceDto = resourceDto;
        }

        public override ReversibleOperationResult OnExecute()
        {
            // Only group resources get an estimate mode. The DTO passed in is changed in place, so
            // the caller's object also carries the mode that was chosen.
            if (_resourceDto.ResourceType == Calretec.ExpertEstimation.Enums.ResourceType.Group)
            {
                var estimateMode = _userSettingsProvider.GetPermittedCostEstimateMode(ces => ces.Options.CostEstimateOptions.GroupResourceEstimateMode);
                _resourceDto.GroupResourceCostEstimateMode = estimateMode;
            }

            var result = _resourceProvider.AddResourceWithDto(_resourceDto, LockScope);

            // The undo removes only the one id that the provider returned, under the same lock
            // scope that was used for the add.
            return new ReversibleOperationResult(_removeOperationFactory(LockScope, new[] { result.Id }));
        }

        public delegate AddResourceOperation Factory(Guid lockScope, ResourceDto resourceDto);
    }
}
