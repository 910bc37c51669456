/*
 * Lists the project's carbon profiles as rows sorted by name and keeps one focused row. Every time
 * the focus is set, a selection-changed message is published on the client event broker in the
 * view's lock scope. The message carries that row, or an empty selection, together with the full
 * row list. PopulateData reloads the rows and then restores the focus, so each load ends by
 * publishing one of these messages.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles
{
    /// <summary>
    /// The project's carbon profiles, from the carbon profiles provider; the focused profile is the selection its copy action receives.
    /// </summary>
    [ViewId(ViewIdReference.CarbonProfilesViewModelViewId)]
    public class CarbonProfilesViewModel : ViewModel
    {
        private readonly ICarbonProfilesProvider _carbonProfilesProvider;
        /// <summary>
        /// Backing field. PopulateData reads it before reassigning FocusedItem, to find the id that
        /// was focused before the reload.
        /// </summary>
        private CarbonProfileItemViewModel _focusedItem;

        public CarbonProfilesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ICarbonProfilesProvider carbonProfilesProvider)
            : base(clientEventBroker, securityProvider)
        {
            _carbonProfilesProvider = carbonProfilesProvider;
            DisplayName = "Carbon Profiles";
            Items = new BindableCollectionEx<CarbonProfileItemViewModel>();
        }

        public BindableCollectionEx<CarbonProfileItemViewModel> Items { get; }

        public CarbonProfileItemViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                // The message is sent on every set, even when the value is unchanged. A null focus
                // sends an empty selection with a null focused item.
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<CarbonProfileItemViewModel>(LockScope,
                    value == null ? Array.Empty<CarbonProfileItemViewModel>() : new[] { value }, value)
                {
                    AllItems = Items
                });
            }
        }

        public override void PopulateData()
        {
            // Rows are rebuilt from the provider's data, so the old row objects are replaced
            // rather than updated.
            Items.ReplaceWith(_carbonProfilesProvider.GetAllProfiles().OrderBy(profile => profile.Name).Select(profile => new CarbonProfileItemViewModel(profile)).ToArray());
            // Focus returns to the row with the previously focused id if it is still there, else
            // goes to the first row, or to null when the list is empty. For example, if the
            // focused profile is no longer returned, focus moves to the first profile by name.
            FocusedItem = Items.FirstOrDefault(item => item.Id == _focusedItem?.Id) ?? Items.FirstOrDefault();
            IsReady = true;
        }
    }
}
