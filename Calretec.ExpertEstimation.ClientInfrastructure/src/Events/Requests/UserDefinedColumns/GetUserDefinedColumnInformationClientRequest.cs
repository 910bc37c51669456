using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.UserDefinedColumns
{
    /// <summary>
    /// Asks the owner of the project's user-defined columns for those of one kind.
    /// </summary>
    public class GetUserDefinedColumnInformationClientRequest : ClientRequestBase
    {
        public GetUserDefinedColumnInformationClientRequest(UserColumnType userColumnType)
        {
            UserColumnType = userColumnType;
        }

        public UserColumnType UserColumnType { get; }

        public IEnumerable<UserColumnModel> UserDefinedColumns { get; set; } = Array.Empty<UserColumnModel>();
    }
}
