/*
 * Builds WCF client channels for service contract T. The constructor sets a buffered binding,
 * protobuf operation formatting and the injected endpoint behaviours on the shared endpoint, once.
 * Each CreateChannel call then opens a new channel addressed at a base URI joined with a service
 * name cut from T's name.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using Calretec.ExpertEstimation.WebServices;
using Calretec.ExpertEstimation.WebServices.Contracts;

#pragma warning disable SA1601

namespace Calretec.ExpertEstimation.Import
{
    public class ImportChannelFactory<T>
    {
        private readonly ChannelFactory<T> _factory;
        private readonly IEnumerable<IEndpointBehavior> _behaviours;
        private readonly string _serviceName;
        private string _baseUri;

        public ImportChannelFactory(
            ChannelFactory<T> factory,
            IEnumerable<IEndpointBehavior> behaviours)
        {
            _factory = factory;
            _behaviours = behaviours;

            var typeName = typeof(T).Name;
            // Drops the first character and the last seven. For IProjectManagementCommandService
            // (32 characters), Substring(1, 24) gives ProjectManagementCommand. Type names shorter
            // than eight characters throw.
            _serviceName = typeName.Substring(1, typeName.Length - 8);

            _factory.Endpoint.Binding = BindingFactory.Create(TransferMode.Buffered);
            // Mono's WCF ignores [ProtoBehavior]: the operations get protobuf formatters here.
            ProtoOperationFormatting.Apply(_factory.Endpoint);

            foreach (var eb in _behaviours)
            {
                _factory.Endpoint.Behaviors.Add(eb);
            }
        }

        public void SetBaseUri(string uri)
        {
            _baseUri = uri;
        }

        /// <summary>
        /// SetBaseUri must be called first; with no base URI the Uri constructor throws. The join
        /// follows relative URI rules, so a base path without a trailing slash loses its last
        /// segment.
        /// </summary>
        public T CreateChannel()
        {
            var uri = new Uri(new Uri(_baseUri), _serviceName);

            return _factory.CreateChannel(new EndpointAddress(uri));
        }

        public T CreateChannel(Uri serviceBaseUri)
        {
            var uri = new Uri(serviceBaseUri, _serviceName);

            return _factory.CreateChannel(new EndpointAddress(uri));
        }
    }
}
