/*
 * Ribbon check button that toggles whether excluded items are hidden within the action's
 * LockScope. When IsChecked changes, a state-changed message is published with LockScope and the
 * new value. An incoming initialized message sets the state without publishing anything. Caption,
 * tooltip, glyph and key tip come from the attributes.
 */
using Calretec.ExpertEstimation.Security;
namespace Calretec.ExpertEstimation.Client.ViewModels.Shared.Actions;

using Caliburn.Micro;
using ClientInfrastructure.Actions;
using ClientInfrastructure.Events.Messages.Shared;
using ClientInfrastructure.EventsBroker;
using ClientInfrastructure.Providers;
using ClientInfrastructure.Ribbon.Abstracts;
using ClientInfrastructure.Ribbon.Attributes;
using ClientInfrastructure.Ribbon.Interfaces;
using Security;

[RibbonToolTip("Toggle whether excluded items are displayed.")]
[RibbonGlyph("Excluded")]
[RibbonCaption("Hide Excluded Items")]
[RibbonKeyTip("X")]
public abstract class HideExcludedItemsActionBase
    : ScopedActionBase,
      ICheckButtonAction,
      IHandle<HideExcludedItemsStateInitializedClientMessage>
{
    private readonly IClientEventBroker _eventBroker;

    private bool _isChecked;

    protected HideExcludedItemsActionBase(
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider,
        IClientEventBroker eventBroker)
        : base(securityProvider, productEditionProvider)
    {
        _eventBroker = eventBroker;
    }

    public bool IsChecked
    {
        get => _isChecked;
        set
        {
            // The early return stops a repeated write of the same value, such as a binding writing
            // back, from publishing a duplicate state-changed message.
            if (value == _isChecked)
            {
                return;
            }

            _isChecked = value;

            NotifyOfPropertyChange(() => IsChecked);

            _eventBroker.PublishClientMessage(new HideExcludedItemsStateChangedClientMessage(LockScope, _isChecked));
        }
    }

    public void Handle(HideExcludedItemsStateInitializedClientMessage message)
    {
        // This writes the field instead of IsChecked, so applying the initial state does not
        // publish a state-changed message.
        _isChecked = message.HideExcludedItems;

        NotifyOfPropertyChange(() => IsChecked);
    }
}
