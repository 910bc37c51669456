using System.Windows.Input;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Context;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions;
/// <summary>
/// Provides a default implementation of a CancelEdit Action without authentication, i.e. for forms
/// </summary>
[Shortcut(ModifierKeys.Control, Key.W, false)]
public abstract class CancelEditActionBase : IsEditingAwareDirectActionBase
{
    private readonly IClientEventBroker _clientEventBroker;

    protected CancelEditActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(
        securityProvider, productEditionProvider)
    {
        _clientEventBroker = clientEventBroker;
    }

    /// <summary>
    /// Cancel edit should only execute when in edit mode
    /// </summary>
    protected override bool OnlyExecutesWhenInEditMode => true;

    /// <summary>
    /// Publishes the event so the context can react to the action, i.e. show confirmation dialog, etc
    /// </summary>
    public override void OnExecute()
    {
        // The request only asks for the cancel. The context owning the lock scope decides how to
        // handle it.
        _clientEventBroker.PublishClientRequest(new ChangeIsEditingClientRequest(LockScope, ChangeIsEditingReason.CancelEdit));
    }
}


/// <summary>
/// Provides a default implementation of a Edit Action without authentication, i.e. for forms
/// </summary>
[Shortcut(ModifierKeys.Control, Key.Q, false)]
public abstract class EditActionBase : IsEditingAwareDirectActionBase, IButtonAction
{
    private readonly IClientEventBroker _clientEventBroker;
    private readonly IUserSettingsProvider _userSettingsProvider;

    protected EditActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IUserSettingsProvider userSettingsProvider, IProductEditionProvider productEditionProvider)
        : base(securityProvider, productEditionProvider)
    {
        _clientEventBroker = clientEventBroker;
        _userSettingsProvider = userSettingsProvider;
    }

    /// <summary>
    /// Edit should not only execute when in edit mode
    /// </summary>
    protected override bool OnlyExecutesWhenInEditMode => false;

    /// <summary>
    /// Publishes the event so the context can react to the action, i.e. show confirmation dialog, etc
    /// </summary>
    public override void OnExecute()
    {
        _clientEventBroker.PublishClientRequest(new ChangeIsEditingClientRequest(LockScope, ChangeIsEditingReason.StartEdit));
    }

    /// <summary>
    /// Automatic editing is started only when the owner changes from not ready to ready, the action
    /// can execute, and the user setting is enabled.
    /// </summary>
    protected override CustomReevaluationResult PerformCustomReevaluation(IRibbonActionStateContext? ribbonActionStateContextPreviousState)
    {
        var result = new CustomReevaluationResult
                        {
                            ReevaluationResult = false
                        };

        // It's necessary the ribbon status setting is registered; registering will be executed after
        // reevaluating the ribbon action status.
        result.AfterNotifyActions.Enqueue(() =>
        {
            // If no previous state was passed, the same context is read on both sides, so
            // automatic editing is not started.
            if (!RibbonActionStateContext!.MyOwnerIsReady
                || ribbonActionStateContextPreviousState!.MyOwnerIsReady
                || !CanExecute)
            {
                return;
            }

            var automaticEdit = _userSettingsProvider.GetSetting<OptionsModel>(m => m.Options)
                                                     .GeneralOptions.IsAutomaticEditingEnabled;
            if (automaticEdit)
            {
                // Runs the action as if the user had triggered it, so it publishes the StartEdit
                // request.
                Execute();

            }
        });

        return result;
    }
}
