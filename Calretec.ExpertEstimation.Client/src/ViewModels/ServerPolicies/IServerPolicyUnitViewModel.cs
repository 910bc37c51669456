/*
 * Contract for the view model of one server policy unit: a read-only unit name, plus a settable
 * flag for each area the unit may be used in, such as cost schedules, resources, matrices, codes
 * and take-off.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.ServerPolicies
{
    public interface IServerPolicyUnitViewModel
    {
        string UnitName { get; }

        bool AvailableToDirectCost { get; set; }

        bool AvailableToOverheadCost { get; set; }

        bool AvailableToBaseResources { get; set; }

        bool AvailableToGroupResources { get; set; }

        bool AvailableToMatrices { get; set; }

        bool AvailableToCodes { get; set; }

        bool AvailableToTakeOff { get; set; }
    }
}
