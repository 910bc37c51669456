using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Security.Api
{
    /// <summary>
    ///  Grants the user permission to view the code sets
    /// </summary>
    [PrivilegeMetaData
    (
        guidString: "{D48B680F-D985-4BF8-93DD-B507C275153D}",
        name: "Access Project Code Sets via API"
    )]
    public class AccessProjectCodeSetsQueryPrivilege : ProjectPrivilege, IApiPrivilege
    {
        /// <summary>
        /// Static so the endpoint name can be read without an instance; Name returns it.
        /// </summary>
        public static string EndpointName => "ProjectCodeSets";

        /// <summary>
        /// Satisfies IApiPrivilege by returning the static endpoint name unchanged.
        /// </summary>
        public string Name => EndpointName;
    }
}
