#nullable enable

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Actions
{
    /// <summary>
    /// The column that has the focus in a view's grid.
    /// </summary>
    public sealed class FocusedColumnInfo
    {
        public FocusedColumnInfo(string? fieldName)
        {
            FieldName = fieldName;
        }

        public string? FieldName { get; }
    }

    /// <summary>
    /// Keeps the selection and focus of a view's rows: it follows the selection the view reports
    /// (SelectionChangedClientMessage) and asks the view to select rows (SetSelectionClientMessage),
    /// both in its lock scope. Rows being edited (data behaviour) keep the view's selection.
    /// </summary>
    public class SelectionManager<TItemViewModel> : ISelectionManager, IHandle<SelectionChangedClientMessage<TItemViewModel>>
        where TItemViewModel : INotifyPropertyChanged, IIdentifiable
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IEnumerable<TItemViewModel> _items;
        private readonly IDataBehavior? _dataBehavior;
        private bool _disposed;

        public SelectionManager(IClientEventBroker clientEventBroker, Guid lockScope, IEnumerable<TItemViewModel> items, IDataBehavior? dataBehavior = null)
        {
            _clientEventBroker = clientEventBroker;
            _items = items;
            _dataBehavior = dataBehavior;
            LockScope = lockScope;
            _clientEventBroker.Subscribe(this);
        }

        public Guid LockScope { get; private set; }

        public void SetLockScope(Guid lockScope)
        {
            LockScope = lockScope;
        }

        /// <summary>
        /// Index of the focused row among the items, or -1 when none has the focus.
        /// </summary>
        public int FocusedItemIndex { get; private set; } = -1;

        public FocusedColumnInfo FocusedColumn { get; private set; } = new FocusedColumnInfo(null);

        public TItemViewModel[] SelectedItems { get; private set; } = Array.Empty<TItemViewModel>();

        public void Handle(SelectionChangedClientMessage<TItemViewModel> message)
        {
            if (message.ScopeId != LockScope)
            {
                return;
            }

            SelectedItems = message.SelectedItems;
            FocusedItemIndex = message.FocusedItem == null ? -1 : IndexOf(message.FocusedItem.Id);
            if (message.FocusedColumnFieldName != null)
            {
                FocusedColumn = new FocusedColumnInfo(message.FocusedColumnFieldName);
            }
        }

        public void SetSelection(Guid id, IIdentifiable? focusedItem) => SetSelection(new[] { id }, focusedItem);

        public void SetSelection(Guid id) => SetSelection(new[] { id }, null);

        public void SetSelection(Guid[] ids) => SetSelection(ids, null);

        /// <summary>
        /// Selects the rows of those ids (in the items' order); the focused item, when given, is
        /// put last so the view focuses it.
        /// </summary>
        public void SetSelection(Guid[] ids, IIdentifiable? focusedItem)
        {
            var idSet = new HashSet<Guid>(ids ?? Array.Empty<Guid>());
            var selection = _items.Where(i => idSet.Contains(i.Id)).ToList();
            if (focusedItem != null)
            {
                var focused = selection.FirstOrDefault(i => i.Id == focusedItem.Id);
                if (focused != null)
                {
                    selection.Remove(focused);
                    selection.Add(focused);
                    FocusedItemIndex = IndexOf(focused.Id);
                }
            }

            Publish(selection.ToArray());
        }

        public void SelectFirstItem()
        {
            var first = _items.Take(1).ToArray();
            FocusedItemIndex = first.Length == 0 ? -1 : 0;
            Publish(first);
        }

        /// <summary>
        /// Selects the first row whose Name is that name (ignoring case).
        /// </summary>
        public void SetSelection(string name)
        {
            var item = _items.FirstOrDefault(i => string.Equals(GetName(i), name, StringComparison.OrdinalIgnoreCase));
            if (item != null)
            {
                SetSelection(item.Id, item);
            }
        }

        public void SetFocusedColumn(string name)
        {
            FocusedColumn = new FocusedColumnInfo(name);
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            _clientEventBroker.UnSubscribe(this);
        }

        private void Publish(TItemViewModel[] items)
        {
            // While rows are being edited the view keeps its selection, so the edit is not lost.
            if (_disposed || (_dataBehavior?.IsCurrentlyEditing ?? false))
            {
                return;
            }

            SelectedItems = items;
            _clientEventBroker.PublishClientMessage(new SetSelectionClientMessage<TItemViewModel>(LockScope) { Items = items });
        }

        private int IndexOf(Guid id)
        {
            var index = 0;
            foreach (var item in _items)
            {
                if (item.Id == id)
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        private static string? GetName(TItemViewModel item) =>
            item.GetType().GetProperty("Name")?.GetValue(item) as string;
    }
}
