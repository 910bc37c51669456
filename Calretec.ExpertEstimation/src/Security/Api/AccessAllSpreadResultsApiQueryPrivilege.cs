using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Security.Api
{
    /// <summary>
    ///  Grants the user permission to access the spread results of every accessible project via the API
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "f9a46254-7ebe-4b1f-8654-eff1186557e4",
        name: "Access Spread Results of all Projects via API"
    )]

    public class AccessAllSpreadResultsApiQueryPrivilege : ProjectPrivilege, IApiPrivilege
    {
        /// <summary>
        /// Static so the endpoint name can be read without an instance; Name returns this same
        /// value.
        /// </summary>
        public static string EndpointName => "SpreadResults";

        /// <summary>
        /// Satisfies IApiPrivilege by returning the static endpoint name unchanged.
        /// </summary>
        public string Name => EndpointName;
    }
}
