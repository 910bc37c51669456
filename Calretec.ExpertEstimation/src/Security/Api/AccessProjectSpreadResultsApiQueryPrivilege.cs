using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Security.Api
{
    /// <summary>
    ///  Grants the user permission to view the project spread results
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "345f4c74-5e4e-42f8-8f4e-d7de13cd1b6e",
        name: "Access Project Spread Results via API"
    )]

    public class AccessProjectSpreadResultsApiQueryPrivilege : ProjectPrivilege, IApiPrivilege
    {
        /// <summary>
        /// Static so the endpoint name can be read without an instance; Name returns this same
        /// value.
        /// </summary>
        public static string EndpointName => "ProjectSpreadResults";

        /// <summary>
        /// Satisfies IApiPrivilege by returning the static endpoint name unchanged.
        /// </summary>
        public string Name => EndpointName;
    }
}
