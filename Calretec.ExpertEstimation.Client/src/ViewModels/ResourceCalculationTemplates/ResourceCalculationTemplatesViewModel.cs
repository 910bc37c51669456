/*
 * Shows the template list taken once from the provider, tracks one focused row and broadcasts
 * every focus change as a selection message through the client event broker. Initialization and
 * template count change messages both run PopulateData, which finds the focused row again by id in
 * the current list and falls back to the first row. Line item requests are answered with the same
 * collection. Opening a calendar sends a view request built from the focused template's id and
 * name.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Providers.ResourceCalculationSheet;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplateCalendars;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ResourceCalculations.Calendars;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplates
{
    /// <summary>
    /// The resource calculation templates of the open project: the calculation templates
    /// provider's live list of templates, one row each; the focused row is published as the
    /// selection. The list follows the provider, so added and removed templates show at once.
    /// </summary>
    [RibbonActivateView(typeof(RibbonLocations.HomeTab.ResourcesGroup), "Calculation Templates", 20, "CT", "Open the resource calculation templates of the project.")]
    [ViewId(ViewIdReference.ResourceCalculationTemplatesViewModelViewId)]
    public class ResourceCalculationTemplatesViewModel : ViewModel, IAmASingleInstance,
        IHandle<GetLineItemsClientRequest<ResourceCalculationTemplateViewModel>>,
        IHandle<ResourceCalculationTemplateCountChangedClientMessage>
    {
        private ResourceCalculationTemplateViewModel _focusedItem;

        public ResourceCalculationTemplatesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IResourceCalculationTemplatesProvider templatesProvider)
            : base(clientEventBroker, securityProvider)
        {
            // The collection is held by reference and never replaced, so bindings and answered
            // line item requests all point at the same instance.
            Items = templatesProvider.GetTemplates();
            DisplayName = "Resource Calculation Templates";
        }

        public BindableCollectionEx<ResourceCalculationTemplateViewModel> Items { get; }

        public ResourceCalculationTemplateViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                // Published even when the value is unchanged or null; a null focus sends an empty
                // selection with a null focused item, and AllItems carries the whole list.
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<ResourceCalculationTemplateViewModel>(LockScope,
                    value == null ? Array.Empty<ResourceCalculationTemplateViewModel>() : new[] { value }, value)
                {
                    AllItems = Items
                });
            }
        }

        public override void PopulateData()
        {
            // The old focus is found again by id rather than by reference, so a re-created row
            // with the same id keeps the focus. With no previous focus or no match, the first row
            // is taken, and an empty list gives null. Each call sets FocusedItem and so publishes
            // the selection again.
            FocusedItem = Items.FirstOrDefault(t => t.Id == _focusedItem?.Id) ?? Items.FirstOrDefault();
            IsReady = true;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            PopulateData();
        }

        /// <summary>
        /// Opens the calendar of the focused template; its calendar already open is brought forward.
        /// </summary>
        public void OpenCalendar()
        {
            // With nothing focused there is no template id to pass, so no request is sent.
            if (FocusedItem == null)
            {
                return;
            }

            ClientEventBroker.PublishClientRequest(new ViewClientRequest(typeof(TemplateCalendarViewModel),
                new ViewRequestParameter("templateId", FocusedItem.Id),
                new ViewRequestParameter("templateName", FocusedItem.Name))
            {
                ActivationContext = new TemplateCalendarActivationContext(FocusedItem.Id)
            });
        }

        public void Handle(GetLineItemsClientRequest<ResourceCalculationTemplateViewModel> message)
        {
            // Hands out the live collection reference, so the requester sees later additions and
            // removals.
            message.Items = Items;
            message.IsHandled = true;
        }

        /// <summary>
        /// A template was added or removed: the focus stays on its row while it exists.
        /// </summary>
        public void Handle(ResourceCalculationTemplateCountChangedClientMessage message)
        {
            PopulateData();
        }
    }
}
