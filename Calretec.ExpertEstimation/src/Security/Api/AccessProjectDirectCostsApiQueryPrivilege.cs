using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Security.Api
{
    /// <summary>
    ///  Grants the user permission to access the project direct costs via the API
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "4e2d5c3b-25fb-4047-8573-3acafdb9b2b3",
        name: "Access Project Direct Costs via API"
    )]

    public class AccessProjectDirectCostsApiQueryPrivilege : ProjectPrivilege, IApiPrivilege
    {
        /// <summary>
        /// Static so the endpoint name can be read without an instance; Name returns this same
        /// value.
        /// </summary>
        public static string EndpointName => "ProjectDirectCosts";

        /// <summary>
        /// Satisfies IApiPrivilege by returning the static endpoint name unchanged.
        /// </summary>
        public string Name => EndpointName;
    }
}
