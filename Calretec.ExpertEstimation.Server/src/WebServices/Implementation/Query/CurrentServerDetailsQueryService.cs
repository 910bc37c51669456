/*
 * Returns server-level details: the configuration portal base URL taken from
 * WebServerConfiguration, and the licence agreement text read from an embedded resource. Neither
 * method reads its request.
 */
using Serilog;
using Calretec.ExpertEstimation.Dtos.CurrentServerDetails;
using Calretec.ExpertEstimation.Dtos.CurrentServerDetails.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Server.WebSites;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public class CurrentServerDetailsQueryService : ICurrentServerDetailsQueryService
    {

        public GetConfigurationPortalBaseURLResponse GetConfigurationPortalBaseURL(GetConfigurationPortalBaseURLRequest request)
        {
            // Reads the static HostNameBaseWebUrl value when called.
            return new GetConfigurationPortalBaseURLResponse(WebServerConfiguration.HostNameBaseWebUrl);
        }

        public GetLicenceAgreementResponse GetLicenceAgreement(GetLicenceAgreementRequest request)
        {
	        // Verbose-level entries are written only when Serilog's minimum level is Verbose.
	        Log.Verbose("[CSDQS] - GetLicenceAgreement - Before GetEmbeddedResource");
            // Resolves in this server assembly as "<assembly name>.Content.LicenceAgreement.rtf".
            var agreement = ResourceHelper.GetEmbeddedResource("Content/LicenceAgreement.rtf");
	        // The resource must be present, because GetEmbeddedResource returns null otherwise and
	        // reading Length would then throw.
	        Log.Verbose("[CSDQS] - GetLicenceAgreement - After GetEmbeddedResource [Length: {agreementLength}]", agreement.Length);

			return new GetLicenceAgreementResponse
            {
                LicenceAgreement = agreement
            };
        }
    }
}
