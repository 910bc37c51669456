using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Security.Api
{
    /// <summary>
    ///  Grants the user permission to access the project cash flow resource usage per item per day via the API
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "f16c8c3d-27d2-4c4d-8c48-bc4d9b981ffd",
        name: "Access Project Cash Flow Resource Usage Per Item Per Day via API"
    )]

    public class AccessProjectCashFlowResourceUsagePerItemPerDayApiQueryPrivilege : ProjectPrivilege, IApiPrivilege
    {
        /// <summary>
        /// Static so the endpoint name can be read without an instance; Name returns this same
        /// value, so each instance reports the endpoint it guards.
        /// </summary>
        public static string EndpointName => "ProjectCashFlowResourceUsagePerItemPerDay";

        /// <summary>
        /// Satisfies IApiPrivilege by returning the static endpoint name.
        /// </summary>
        public string Name => EndpointName;
    }
}
