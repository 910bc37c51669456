using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Security.Api
{
    /// <summary>
    ///  Grants the user permission to view the project global defines
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "54e63b64-b77c-4ac9-9946-66c93dfd77de",
        name: "Access Project Global Defines via API"
    )]
    public class AccessProjectGlobalDefinesApiQueryPrivilege : ProjectPrivilege, IApiPrivilege
    {
        /// <summary>
        /// Static so the endpoint name can be read without an instance; Name returns this same
        /// value.
        /// </summary>
        public static string EndpointName => "ProjectGlobalDefines";

        /// <summary>
        /// Satisfies IApiPrivilege by returning the static endpoint name unchanged.
        /// </summary>
        public string Name => EndpointName;
    }
}
