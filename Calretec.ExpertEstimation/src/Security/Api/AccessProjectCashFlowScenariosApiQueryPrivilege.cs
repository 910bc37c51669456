using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Security.Api
{
    /// <summary>
    ///  Grants the user permission to access the project cash flow scenarios via the API
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "cd073e83-c57e-46d2-a0bc-4a04b76b4f39",
        name: "Access Project Cash Flow Scenarios via API"
    )]

    public class AccessProjectCashFlowScenariosApiQueryPrivilege : ProjectPrivilege, IApiPrivilege
    {
        /// <summary>
        /// Static so the endpoint name can be read without an instance; Name returns this same
        /// value for each instance.
        /// </summary>
        public static string EndpointName => "ProjectCashFlowScenarios";

        /// <summary>
        /// Satisfies IApiPrivilege by returning the static endpoint name unchanged.
        /// </summary>
        public string Name => EndpointName;
    }
}
