using System;
using System.Net.Http;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ExternalServices
{
	/// <summary>
	/// Creates an HttpClient to be used outside of server communication. Since the client hooks into Autofac to resolve IHttpClient in interceptable services, a separate factory is required to create an instance for off-host usage. 
	/// </summary>
	public interface IHttpClientFactory
	{
        /// <summary>
        /// Creates an HttpClient
        /// </summary>
        /// <param name="timeout"></param>
        /// <returns></returns>
		HttpClient Build(TimeSpan? timeout = null);
	}
}
