/*
 * Opens a modal dialog for managing the saved layout configurations of one storage type. Each
 * execution builds a new ManageConfigurationsViewModel from the event broker, the security
 * provider, the repository, the subclass's configuration name and its view id reference. The view
 * model is given a title and shown through the modal dialog provider. The action is always
 * available.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Repositories;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.Modals;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions.Layout;

[RibbonToolTip("Remove, Import, or Export saved Layouts.")]
[RibbonCaption("Manage Layouts")]
[RibbonGlyph("ManageLayouts", IconSize.Small | IconSize.Medium | IconSize.Large)]
[RibbonKeyTip("ML")]
public abstract class ManageLayoutActionBase<TConfigurationStorageModel> :
    DirectActionBase,
    IButtonWithDescriptionAction
    where TConfigurationStorageModel : ConfigurationStorageModelBase, new()
{
    private readonly IClientEventBroker _clientEventBroker;
    private readonly IModalDialogProvider _modalDialogProvider;
    private readonly ISavedConfigurationRepository<TConfigurationStorageModel> _savedConfigurationRepository;

    protected ManageLayoutActionBase(
        IClientEventBroker clientEventBroker,
        ISavedConfigurationRepository<TConfigurationStorageModel> savedConfigurationRepository,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider,
        IModalDialogProvider modalDialogProvider)
        : base(securityProvider, productEditionProvider)
    {
        _clientEventBroker = clientEventBroker;
        _savedConfigurationRepository = savedConfigurationRepository;
        _modalDialogProvider = modalDialogProvider;
    }

    /// <summary>
    /// Supplied by the subclass and passed to the dialog view model together with the result of
    /// GetViewIdReference.
    /// </summary>
    protected abstract string NameOfConfiguration { get; }

    public override bool EvaluateIsAvailable()
    {
        // Unlike the load action, this does not check for any saved configuration, so it stays
        // enabled even when none exist.
        return true;
    }

    public override void OnExecute()
    {
        // A new view model on every execution means the dialog keeps no state from an earlier
        // opening.
        var manageConfigurationsViewModel = new ManageConfigurationsViewModel<TConfigurationStorageModel>(
            _clientEventBroker,
            SecurityProvider,
            _savedConfigurationRepository,
            NameOfConfiguration,
            GetViewIdReference());

        manageConfigurationsViewModel.SetDisplayName("Manage Saved Layout(s).");

        _modalDialogProvider.ShowModal(manageConfigurationsViewModel);
    }

    /// <summary>
    /// Called on each execution rather than once, so its value is read afresh every time the dialog
    /// opens.
    /// </summary>
    protected abstract string GetViewIdReference();
}
