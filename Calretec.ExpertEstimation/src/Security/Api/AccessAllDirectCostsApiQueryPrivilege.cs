using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Security.Api
{
    /// <summary>
    ///  Grants the user permission to access the direct costs of every accessible project via the API
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "797fbf36-09bc-4e2c-9470-b277c8a4aa89",
        name: "Access Direct Costs of all Projects via API"
    )]

    public class AccessAllDirectCostsApiQueryPrivilege : ProjectPrivilege, IApiPrivilege
    {
        /// <summary>
        /// Static so the endpoint name can be read without an instance; Name returns this same
        /// value.
        /// </summary>
        public static string EndpointName => "DirectCosts";

        /// <summary>
        /// Satisfies IApiPrivilege by returning the static endpoint name unchanged.
        /// </summary>
        public string Name => EndpointName;
    }
}
