/*
 * Builds WCF client channels for contract T and derives each endpoint address from the contract's
 * name. The constructor configures the binding, protobuf formatting and extra behaviours once.
 * Each CreateChannel call then targets the base URI joined with the service name.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace Calretec.ExpertEstimation.Backup.Infrastructure
{
    public class BackupChannelFactory<T>
    {
        private readonly ChannelFactory<T> _factory;
        private readonly string _serviceName;
        private string _baseUri;

        public BackupChannelFactory(
            ChannelFactory<T> factory,
            System.Collections.Generic.IEnumerable<IEndpointBehavior> behaviours)
        {
            _factory = factory;
            var typeName = typeof(T).Name;
            // For example, IProjectQueryService becomes ProjectQuery, because the first character
            // and the last seven are dropped. Names shorter than eight characters throw.
            _serviceName = typeName.Substring(1, typeName.Length - 8); // Substring to remove interface identifier and suffix.
            _factory.Endpoint.Binding = BindingFactory.Create();
            // Mono's WCF ignores [ProtoBehavior]: the operations get protobuf formatters here.
            Calretec.ExpertEstimation.WebServices.ProtoOperationFormatting.Apply(_factory.Endpoint);

            foreach (var behaviour in behaviours)
            {
                _factory.Endpoint.Behaviors.Add(behaviour);
            }
        }

        public void SetBaseUri(string uri)
        {
            _baseUri = uri;
        }

        public T CreateChannel()
        {
            // SetBaseUri must be called first, or the null base makes the Uri constructor throw.
            // Without a trailing slash, the base's last path segment is replaced by the service
            // name.
            var address = new Uri(new Uri(_baseUri), _serviceName);
            return _factory.CreateChannel(new EndpointAddress(address));
        }

        public T CreateChannel(Uri serviceBaseUri)
        {
            var address = new Uri(serviceBaseUri, _serviceName);
            return _factory.CreateChannel(new EndpointAddress(address));
        }
    }
}
