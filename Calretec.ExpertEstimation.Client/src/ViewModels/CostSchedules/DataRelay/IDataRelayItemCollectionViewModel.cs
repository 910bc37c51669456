/*
 * Splits the data relay item collection contract in two: a non-generic part that only loads data,
 * and a generic part that also exposes the typed bindable item list.
 */
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.Client.Models.CostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.DataRelay
{
    public interface IDataRelayItemCollectionViewModel
    {
        void LoadData();
    }

    public interface IDataRelayItemCollectionViewModel<T> : IDataRelayItemCollectionViewModel where T : DataRelayScheduleItemViewModelBase
    {
        BindableCollectionEx<T> Items { get; }
    }
}
