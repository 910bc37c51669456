using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Security.Api
{
    /// <summary>
    ///  Grants the user permission to view the code set codes
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{68F61C56-13EC-404E-BC64-263C36EC01BB}",
        name: "Access Project Code Set Codes via API"
    )]
    public class AccessProjectCodeSetCodesQueryPrivilege : ProjectPrivilege, IApiPrivilege
    {
        /// <summary>
        /// Static so the endpoint name can be read without an instance; Name returns it.
        /// </summary>
        public static string EndpointName => "ProjectCodeSetCodes";

        /// <summary>
        /// Satisfies IApiPrivilege by returning the static endpoint name unchanged.
        /// </summary>
        public string Name => EndpointName;
    }
}
