/*
 * Endpoint behaviour that only acts on the client side. ApplyClientBehavior adds each given
 * inspector to the client runtime in the given order, and the dispatch, binding parameter and
 * validation hooks are left empty.
 */
using System.Collections.Generic;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient
{
    /// <summary>
    /// Puts the registered client message inspectors on each endpoint the channel factories open.
    /// </summary>
    public class ContextHeadersBehaviour : IEndpointBehavior
    {
        private readonly IEnumerable<IClientMessageInspector> _inspectors;

        public ContextHeadersBehaviour(IEnumerable<IClientMessageInspector> inspectors)
        {
            _inspectors = inspectors;
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // The inspector sequence is enumerated again on each call, which happens once for each
            // client runtime this behaviour is applied to.
            foreach (var inspector in _inspectors)
            {
                clientRuntime.MessageInspectors.Add(inspector);
            }
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
