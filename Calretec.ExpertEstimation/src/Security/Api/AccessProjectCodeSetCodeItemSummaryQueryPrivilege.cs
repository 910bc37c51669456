using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Security.Api
{
    /// <summary>
    ///  Grants the user permission to view the code set code item summary
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{86741D06-83F6-40B7-831A-75CDBB0892A2}",
        name: "Access Project Code Set Code Item Summary via API"
    )]
    public class AccessProjectCodeSetCodeItemSummaryQueryPrivilege : ProjectPrivilege, IApiPrivilege
    {
        /// <summary>
        /// This endpoint name holds spaces, unlike the other endpoint names here; the text is used
        /// exactly as written.
        /// </summary>
        public static string EndpointName => "ProjectCodeSet Code Item Summary";

        /// <summary>
        /// Satisfies IApiPrivilege by returning the static endpoint name unchanged.
        /// </summary>
        public string Name => EndpointName;
    }
}
