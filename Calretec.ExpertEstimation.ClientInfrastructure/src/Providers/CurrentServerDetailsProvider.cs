/*
 * Fetches the configuration portal host URL once, in the constructor, and exposes it unchanged
 * through a get-only property, so later reads never query the service again.
 */
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers
{
    public class CurrentServerDetailsProvider : ICurrentServerDetailsProvider
    {
        public CurrentServerDetailsProvider(ICurrentServerDetailsQueryService currentProjectInformationQueryService)
        {
            var response = currentProjectInformationQueryService.GetConfigurationPortalBaseURL(new Dtos.CurrentServerDetails.Query.GetConfigurationPortalBaseURLRequest());
            ConfigurationHostUrl = response.HostNameUrl;
        }
        public string ConfigurationHostUrl { get; }
    }
}
