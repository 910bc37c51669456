/*
 * Base for a popup that lists the saved configurations of one view and enables removal once
 * entries are selected; renaming is left to subclasses. The constructor stores the view reference
 * and model name, formats the information text from a resource string, and subscribes to the
 * selection collection so `CanRemove` is re-raised on every selection change.
 * `RaiseSelectionChanged` passes the changed item to the abstract `UpdateName`.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.ReportConfigurations;
using Calretec.ExpertEstimation.Security;
using System.Collections.Specialized;
using System.Linq;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.Modals
{
  [UseView(typeof(ManageConfigurationsViewModel))]
  public abstract class ManageConfigurationsViewModel : PopupViewModel
  {
    private BindableCollectionEx<ConfigurationLineViewModel> _existingConfigurations;

    protected ManageConfigurationsViewModel(
      IClientEventBroker clientEventBroker,
      ISecurityProvider securityProvider,
      string modelName,
      string viewIdReference)
      : base(clientEventBroker, securityProvider)
    {
      LayoutViewIdReference = viewIdReference;
      NameOfConfiguration = modelName;
      InformationText = string.Format(
        ReportConfigurationsResources.ManageLayoutConfigurationsInformationText,
        NameOfConfiguration);
      // The property initializer runs before the constructor body, so the collection already
      // exists when the handler is attached here.
      SelectedExistingConfigurations.CollectionChanged += SelectedExistingConfigurationsChanged;
    }

    private void SelectedExistingConfigurationsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      NotifyOfPropertyChange(() => CanRemove);
    }

    public BindableCollection<ConfigurationLineViewModel> SelectedExistingConfigurations { get; }
          = new BindableCollection<ConfigurationLineViewModel>();

    public string InformationText { get; }
    protected string LayoutViewIdReference { get; }
    protected string NameOfConfiguration { get; }

    public BindableCollectionEx<ConfigurationLineViewModel> ExistingConfigurations
    {
      get => _existingConfigurations;
      set
      {
        if (_existingConfigurations == value) return;

        _existingConfigurations = value;
        NotifyOfPropertyChange();
      }
    }
    /// <summary>
    /// True as soon as one configuration is selected; re-evaluated by the view each time the
    /// selection handler raises its notification.
    /// </summary>
    public bool CanRemove => SelectedExistingConfigurations.Any();


    /// <summary>
    /// Shaped as an event handler so subclasses can attach it to item-change events; the sender is
    /// not used.
    /// </summary>
    protected void RaiseSelectionChanged(object sender, NotifyCollectionItemChangeEventArgs<ConfigurationLineViewModel> args)
    {
      UpdateName(args.Item);
    }

    protected abstract void UpdateName(ConfigurationLineViewModel newConfig);
  }
}
