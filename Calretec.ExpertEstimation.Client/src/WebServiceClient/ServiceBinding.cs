using System;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.WebServices;

namespace Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient
{
    /// <summary>
    /// Where and how the server hosts a service contract: each service listens at the server's base
    /// address plus its contract name without the leading "I" and the trailing "Service", on the
    /// shared net.tcp binding, streamed when the contract carries StreamedResponseData.
    /// </summary>
    internal static class ServiceBinding
    {
        public static System.ServiceModel.Channels.Binding Create(Type contract)
        {
            var isStreamedResponse = contract.GetCustomAttribute<StreamedResponseDataAttribute>() != null;

            return BindingFactory.Create(isStreamedResponse ? TransferMode.Streamed : TransferMode.Buffered);
        }

        /// <summary>
        /// "IProjectQueryService" on "net.tcp://host:5001" gives "net.tcp://host:5001/ProjectQuery".
        /// </summary>
        public static EndpointAddress GetAddress(string hostWithTransport, Type contract)
        {
            var serviceName = contract.Name.Substring(1, contract.Name.Length - "IService".Length);

            return new EndpointAddress(new Uri(new Uri(hostWithTransport.TrimEnd('/') + "/"), serviceName));
        }
    }
}
