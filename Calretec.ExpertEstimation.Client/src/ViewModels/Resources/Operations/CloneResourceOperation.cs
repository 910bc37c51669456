/*
 * Clones an existing resource, found by its id, through the resource provider using the supplied
 * DTO. It returns, as its undo, an operation that removes the clone. Only the clone's id goes into
 * that undo, and the source resource id is not part of the removal.
 */
using System;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations
{
    public class CloneResourceOperation : ReversibleOperationBase
    {
        private readonly RemoveResourcesOperation.Factory _removeOperationFactory;
        private readonly IResourceProvider _resourceProvider;

        private readonly ResourceDto _resourceDto;
        private readonly Guid _sourceResourceId;
        private readonly IClientEventBroker _clientEventBroker;

        public CloneResourceOperation(Guid lockScope,
            ResourceDto resourceDto,
            Guid sourceResourceId,
            IClientEventBroker clientEventBroker,
            RemoveResourcesOperation.Factory removeOperationFactory,
            IResourceProvider resourceProvider)
            : base(lockScope)
        {
            _removeOperationFactory = removeOperationFactory;
            _resourceProvider = resourceProvider;

            _resourceDto = resourceDto;
            _sourceResourceId = sourceResourceId;
            _clientEventBroker = clientEventBroker;
        }

        public override ReversibleOperationResult OnExecute()
        {
            // The provider returns the clone's id directly, while AddResourceWithDto returns a
            // result that carries an Id property.
            var clonedResourceId = _resourceProvider.CloneResourceWithDto(_sourceResourceId, _resourceDto, LockScope);
            return new ReversibleOperationResult(_removeOperationFactory(LockScope, new[] { clonedResourceId }));
        }

        /// <summary>
        /// The Factory takes the lock scope, the DTO and the source id. The event broker, remove
        /// factory and provider are the other constructor parameters.
        /// </summary>
        public delegate CloneResourceOperation Factory(Guid lockScope, ResourceDto resourceDto, Guid sourceResourceId);
    }


}
