/*
 * Lets a data relay popup provide a DataRelayContext on request.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.DataRelay
{
    public interface IDataRelayPopup
    {
        DataRelayContext GetContext();
    }
}
