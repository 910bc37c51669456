using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Description;
using Calretec.ExpertEstimation.WebServices;

namespace Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient
{
    /// <summary>
    /// Makes session channels of the duplex contract TService to the connected server; the server
    /// calls back on the one TCallback instance for as long as a channel stays open.
    /// </summary>
    public class ExpertEstimationDuplexChannelFactory<TService, TCallback>
    {
        private readonly TCallback _callback;
        private readonly IConnectedServerDetails _connectedServerDetails;
        private readonly IEnumerable<IEndpointBehavior> _behaviours;
        private readonly object _lock = new object();
        private DuplexChannelFactory<TService> _factory;

        public ExpertEstimationDuplexChannelFactory(
            TCallback callback,
            IConnectedServerDetails connectedServerDetails,
            IEnumerable<IEndpointBehavior> behaviours)
        {
            _callback = callback;
            _connectedServerDetails = connectedServerDetails;
            _behaviours = behaviours;
            _factory = CreateFactory();
        }

        /// <summary>
        /// The caller owns the channel and closes or aborts it through IClientChannel.
        /// </summary>
        public TService CreateChannel()
        {
            lock (_lock)
            {
                try
                {
                    return ProtoOperationFormatting.CreateChannel(_factory);
                }
                catch (ObjectDisposedException)
                {
                    // Mono disposes a factory's inner channel factory when any of its channels is
                    // aborted, as a reconnect does with the old channel; a new factory takes its
                    // place.
                    _factory = CreateFactory();
                    return ProtoOperationFormatting.CreateChannel(_factory);
                }
            }
        }

        private DuplexChannelFactory<TService> CreateFactory()
        {
            var factory = new DuplexChannelFactory<TService>(
                new InstanceContext(_callback),
                ServiceBinding.Create(typeof(TService)),
                ServiceBinding.GetAddress(_connectedServerDetails.HostWithTransport, typeof(TService)));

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
