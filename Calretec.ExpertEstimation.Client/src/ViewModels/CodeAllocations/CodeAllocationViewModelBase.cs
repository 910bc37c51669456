/*
 * Holds the rows of a code allocation screen for one code set and tracks one focused row. Each
 * time the focused row changes, it announces that row (or none) through the client event broker as
 * a selection message carrying the full row list. PopulateData reloads the rows from the
 * subclass's GetItems, then restores focus to the row with the previously focused id, falling back
 * to the first row, before marking the screen ready.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CodeAllocations
{
    /// <summary>
    /// Base of the code allocation screens: the items that can be allocated to the codes of one
    /// code set (opened with its id), one row each; the focused row is the selection its copy
    /// action receives.
    /// </summary>
    public abstract class CodeAllocationViewModelBase<TItem> : ViewModel where TItem : class, IIdentifiable, INotifyPropertyChanged
    {
        private TItem _focusedItem;

        protected CodeAllocationViewModelBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, Guid codeSetId)
            : base(clientEventBroker, securityProvider)
        {
            CodeSetId = codeSetId;
            Items = new BindableCollectionEx<TItem>();
        }

        public Guid CodeSetId { get; }

        public BindableCollectionEx<TItem> Items { get; }

        public TItem FocusedItem
        {
            get => _focusedItem;
            set
            {
                // The field is assigned before the message is published, so a handler that reads
                // FocusedItem already sees the new row.
                _focusedItem = value;
                NotifyOfPropertyChange();
                // A null value publishes an empty selection rather than a one-element array
                // holding null.
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<TItem>(LockScope,
                    value == null ? Array.Empty<TItem>() : new[] { value }, value)
                {
                    AllItems = Items
                });
            }
        }

        protected abstract IEnumerable<TItem> GetItems();

        public override void PopulateData()
        {
            Items.ReplaceWith(GetItems().ToArray());
            // Matches by Id rather than by reference, since GetItems can build new row objects on
            // each load. For example, with the old focus on id A and reloaded rows B, A, C, the
            // new A is focused; if A is gone, B is.
            FocusedItem = Items.FirstOrDefault(item => item.Id == _focusedItem?.Id) ?? Items.FirstOrDefault();
            IsReady = true;
        }
    }
}
