using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Security.Api
{
    /// <summary>
    ///  Grants the user permission to access the cash flow quantities over time of a project via the API
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "1d2d6396-0228-44f1-949f-20a9a1dacc7a",
        name: "Access Project Cash Flow Quantities over Time via API"
    )]

    public class AccessProjectCashFlowQuantitiesOverTimeApiQueryPrivilege : ProjectPrivilege, IApiPrivilege
    {
        /// <summary>
        /// Static so the endpoint name can be read without an instance; Name returns this same
        /// value.
        /// </summary>
        public static string EndpointName => "ProjectCashFlowQuantitiesOverTime";

        /// <summary>
        /// Satisfies IApiPrivilege by returning the static endpoint name unchanged.
        /// </summary>
        public string Name => EndpointName;
    }
}
