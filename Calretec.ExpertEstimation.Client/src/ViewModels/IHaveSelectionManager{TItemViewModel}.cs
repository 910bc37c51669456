/*
 * Exposes a typed selection manager whose items must raise property changes and be identifiable.
 */
using System.ComponentModel;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels;

public interface IHaveSelectionManager<TItemViewModel>
  where TItemViewModel : INotifyPropertyChanged, IIdentifiable
{
  SelectionManager<TItemViewModel> SelectionManager { get; }
}
