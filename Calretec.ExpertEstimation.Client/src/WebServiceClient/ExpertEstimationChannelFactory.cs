using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Description;
using Calretec.ExpertEstimation.WebServices;

namespace Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient
{
    /// <summary>
    /// Makes channels of contract T to the connected server. The endpoint carries every registered
    /// endpoint behaviour, so each call sends the client's context headers.
    /// </summary>
    public class ExpertEstimationChannelFactory<T>
    {
        private readonly IConnectedServerDetails _connectedServerDetails;
        private readonly IEnumerable<IEndpointBehavior> _behaviours;
        private readonly object _lock = new object();
        private ChannelFactory<T> _factory;

        public ExpertEstimationChannelFactory(
            IConnectedServerDetails connectedServerDetails,
            IEnumerable<IEndpointBehavior> behaviours)
        {
            _connectedServerDetails = connectedServerDetails;
            _behaviours = behaviours;
            _factory = CreateFactory();
        }

        /// <summary>
        /// A channel serves one call: the caller closes it, or aborts it when the call fails.
        /// </summary>
        public T CreateChannel()
        {
            lock (_lock)
            {
                try
                {
                    return _factory.CreateChannel();
                }
                catch (ObjectDisposedException)
                {
                    // Mono disposes a factory's inner channel factory when any of its channels is
                    // aborted; a new factory takes its place.
                    _factory = CreateFactory();
                    return _factory.CreateChannel();
                }
            }
        }

        private ChannelFactory<T> CreateFactory()
        {
            // Built with binding and address: the parameterless ChannelFactory<T> leaves the
            // endpoint empty under Mono.
            var factory = new ChannelFactory<T>(
                ServiceBinding.Create(typeof(T)),
                ServiceBinding.GetAddress(_connectedServerDetails.HostWithTransport, typeof(T)));

            foreach (var behaviour in _behaviours)
            {
                factory.Endpoint.Behaviors.Add(behaviour);
            }

            // Mono's WCF ignores [ProtoBehavior]: the operations get protobuf formatters here.
            ProtoOperationFormatting.Apply(factory.Endpoint);
            return factory;
        }
    }
}
