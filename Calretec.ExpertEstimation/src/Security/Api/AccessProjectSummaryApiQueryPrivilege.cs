using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Security.Api
{
    /// <summary>
    ///  Grants the user permission to view the project summary
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "ac31a262-1857-453e-b930-91b76ecb7a97",
        name: "Access Project Summary via API"
    )]
    public class AccessProjectSummaryApiQueryPrivilege : ProjectPrivilege, IApiPrivilege
    {
        /// <summary>
        /// Static so the endpoint name can be read without an instance; Name returns it.
        /// </summary>
        public static string EndpointName => "ProjectSummary";

        /// <summary>
        /// Satisfies IApiPrivilege by returning the static endpoint name unchanged.
        /// </summary>
        public string Name => EndpointName;
    }
}
