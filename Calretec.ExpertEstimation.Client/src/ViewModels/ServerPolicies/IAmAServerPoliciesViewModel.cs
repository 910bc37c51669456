/*
 * Contract for an options view model that edits one server policies section. It loads its state
 * from a configuration data model, writes its edits into a save request DTO, and exposes view and
 * edit privilege flags.
 */
using Calretec.ExpertEstimation.Client.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ServerPolicies;
using Calretec.ExpertEstimation.Dtos.ServerPolicies;

namespace Calretec.ExpertEstimation.Client.ViewModels.ServerPolicies
{
    public interface IAmAServerPoliciesViewModel : IAmAOptionsViewModel
    {
        ServerPoliciesSection Section { get; }

        void LoadModelData(ServerPoliciesConfigurationDataModel policiesConfiguration);

        void UpdateSaveRequestDto(ServerPoliciesSaveRequest save);

        bool HasViewPrivilege { get; }

        bool HasEditPrivilege { get; }
    }
}
