using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Security.Api
{
    /// <summary>
    ///  Grants the user permission to access the overhead costs of every accessible project via the API
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "4bc12f98-9654-4047-823d-87cd00d2370b",
        name: "Access Overhead Costs of all Projects via API"
    )]

    public class AccessAllOverheadCostsApiQueryPrivilege : ProjectPrivilege, IApiPrivilege
    {
        /// <summary>
        /// Static so the endpoint name can be read without an instance; Name returns this same
        /// value.
        /// </summary>
        public static string EndpointName => "OverheadCosts";

        /// <summary>
        /// Satisfies IApiPrivilege by returning the static endpoint name unchanged.
        /// </summary>
        public string Name => EndpointName;
    }
}
