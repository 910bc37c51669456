using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Security.Api
{
    /// <summary>
    ///  Grants the user permission to view the project overhead costs
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "d8f23b6f-85fa-4c91-b245-4729a6c939f1",
        name: "Access Project Overhead Costs via API"
    )]

    public class AccessProjectOverheadCostsApiQueryPrivilege : ProjectPrivilege, IApiPrivilege
    {
        /// <summary>
        /// Static so the endpoint name can be read without an instance; Name returns this same
        /// value.
        /// </summary>
        public static string EndpointName => "ProjectOverheadCosts";

        /// <summary>
        /// Satisfies IApiPrivilege by returning the static endpoint name unchanged.
        /// </summary>
        public string Name => EndpointName;
    }
}
