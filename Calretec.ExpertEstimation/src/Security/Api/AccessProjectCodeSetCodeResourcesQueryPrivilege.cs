using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Security.Api
{
    /// <summary>
    ///  Grants the user permission to view the code set code resources
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{1B0625F0-1151-4C04-924F-2C3E4DC8C23F}",
        name: "Access Project Code Set Code Resources via API"
    )]
    public class AccessProjectCodeSetCodeResourcesQueryPrivilege : ProjectPrivilege, IApiPrivilege
    {
        /// <summary>
        /// Static so the endpoint name can be read without an instance; Name returns this same
        /// value.
        /// </summary>
        public static string EndpointName => "ProjectCodeSetCodeResources";

        /// <summary>
        /// Satisfies IApiPrivilege by returning the static endpoint name unchanged.
        /// </summary>
        public string Name => EndpointName;
    }
}
