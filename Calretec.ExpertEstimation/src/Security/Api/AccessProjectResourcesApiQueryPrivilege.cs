/*
 * Declares the project privilege that gates the ProjectResources API endpoint, with a fixed GUID
 * and display name in its metadata.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Security.Api
{
    /// <summary>
    ///  Grants the user permission to view project resources
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "de7270ae-d621-422a-b9d1-99d2df9b8783",
        name: "Access Project Resources via API"
    )]
    public class AccessProjectResourcesApiQueryPrivilege : ProjectPrivilege, IApiPrivilege
    {
        public static string EndpointName => "ProjectResources";

        /// <summary>
        /// Returns the static EndpointName, so instance and type lookups give the same string.
        /// </summary>
        public string Name => EndpointName;
    }
}
