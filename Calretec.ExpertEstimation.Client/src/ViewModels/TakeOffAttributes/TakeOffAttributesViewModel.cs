/*
 * Keeps a take-off set's attribute list in step with the take-off set provider. PopulateData reads
 * the set's attributes from the provider, sorts them by SortOrder, swaps them into Items and marks
 * the screen ready. Added and removed messages reload the list only for this set, while a sort
 * order change reloads it for any set and then announces the new order in this screen's lock
 * scope. Attribute-name requests are answered from the loaded Items, but only when the request
 * comes from this screen's scope.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.Providers.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffAttributes
{
    /// <summary>
    /// The attributes of one take-off set (opened with its id, name and reference), in their sort
    /// order. The take-off set provider keeps the attributes up to date with the server; the
    /// screen re-sorts them when attributes are added, removed or reordered, and answers its
    /// scope's requests for the set's attribute names.
    /// </summary>
    [ViewId("8C2AF6AC-9AE8-436B-951E-189A608EAE42")]
    public class TakeOffAttributesViewModel : ViewModel,
        IHandle<TakeOffAttributesClientRequest>,
        IHandle<TakeOffAttributesAddedClientMessage>,
        IHandle<TakeOffAttributesRemovedClientMessage>,
        IHandle<TakeOffAttributeSortOrderChangedClientMessage>
    {
        private readonly ITakeOffSetProvider _takeOffSetProvider;

        public TakeOffAttributesViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ITakeOffSetProvider takeOffSetProvider, Guid takeOffSetId, string takeOffSetName, string takeOffSetReference = null)
            : base(clientEventBroker, securityProvider)
        {
            _takeOffSetProvider = takeOffSetProvider;
            TakeOffSetId = takeOffSetId;
            TakeOffSetName = takeOffSetName;
            TakeOffSetReferenceName = takeOffSetReference;
            DisplayName = $"{takeOffSetName} - Attributes";
            Items = new BindableCollectionEx<TakeOffAttributeViewModel>();
        }

        public Guid TakeOffSetId { get; }

        public string TakeOffSetName { get; }

        public string TakeOffSetReferenceName { get; }

        public BindableCollectionEx<TakeOffAttributeViewModel> Items { get; }

        public override void PopulateData()
        {
            // A null result from the provider becomes an empty list. OrderBy is stable, so
            // attributes with equal SortOrder keep the provider's order.
            Items.ReplaceWith((_takeOffSetProvider.GetTakeOffAttributes(TakeOffSetId)?.ToArray() ?? new TakeOffAttributeViewModel[0])
                .OrderBy(attribute => attribute.SortOrder)
                .ToArray());
            IsReady = true;
        }

        public void Handle(TakeOffAttributesClientRequest message)
        {
            // A request from another scope is left unhandled, so the attributes screen of that
            // scope can answer it.
            if (message.ScopeId != LockScope)
            {
                return;
            }

            // The names come from the last PopulateData, keyed by attribute id. ToDictionary
            // throws if two loaded attributes share an id.
            message.AttributeNamesById = Items.ToDictionary(attribute => attribute.Id, attribute => attribute.Name);
            message.TakeOffSetReferenceName = TakeOffSetReferenceName;
            message.IsHandled = true;
        }

        public void Handle(TakeOffAttributesAddedClientMessage message)
        {
            // Additions to other take-off sets leave this list untouched.
            if (message.TakeOffSetId == TakeOffSetId)
            {
                PopulateData();
            }
        }

        public void Handle(TakeOffAttributesRemovedClientMessage message)
        {
            if (message.TakeOffSetId == TakeOffSetId)
            {
                PopulateData();
            }
        }

        public void Handle(TakeOffAttributeSortOrderChangedClientMessage message)
        {
            // There is no set id check here, so every open attributes screen reloads on any sort
            // order change.
            PopulateData();
            // This is published after the reload, so listeners in this lock scope read the new
            // order from Items.
            ClientEventBroker.PublishClientMessage(new SortOrderChangedClientMessage(LockScope));
        }
    }
}
