/*
 * Extends the DevExpress grid with Ctrl+mouse-wheel font zoom and optional tracking of the Ids of
 * visible rows, refreshed on each scroll. It also has an option to stop the search and filter
 * strings being saved with the layout, and replaces total summary items with a serializable type
 * during layout restore. Handlers for sorting, filtering, serialization and tracking are attached
 * on Loaded and detached on Unloaded. The property-changed callbacks re-apply the tracking and
 * search-text settings only once a View exists. Visible row Ids are kept in a bag that
 * ScrollChanged replaces and GetVisibleRowIds copies, both taking the same AutoResetEvent in turn.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm.UI;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Drawing.Themes;
using DevExpress.Xpf.Core.Serialization;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Behaviours;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Controls
{
    public class ZoomableGridControl : GridControl
    {
        public static readonly DependencyProperty EnableZoomProperty =
            DependencyProperty.Register(nameof(EnableZoom), typeof(bool), typeof(ZoomableGridControl), new PropertyMetadata(true));

        public bool EnableZoom
        {
            get { return (bool)GetValue(EnableZoomProperty); }
            set
            {
                // Skipping equal values avoids a redundant change notification.
                if (Equals(EnableZoom, value))
                {
                    return;
                }

                SetValue(EnableZoomProperty, value);
                RaisePropertyChanged(nameof(EnableZoom));
            }
        }

        public static readonly DependencyProperty GridFontSizeProperty =
            DependencyProperty.Register(nameof(GridFontSize), typeof(double), typeof(ZoomableGridControl), new PropertyMetadata(12.0d));

        /// <summary>
        /// Zoom steps that would leave the 5 to 72 range are refused; see OnPreviewMouseWheel.
        /// </summary>
        private const double MinimumFontSize = 5.0d;
        private const double MaximumFontSize = 72.0d;

        public double GridFontSize
        {
            get { return (double)GetValue(GridFontSizeProperty); }
            set
            {
                if (Equals(GridFontSize, value))
                {
                    return;
                }

                SetValue(GridFontSizeProperty, value);
                RaisePropertyChanged(nameof(GridFontSize));
            }
        }

        private List<ICellInformation> _selectedCellInformation;
        public List<ICellInformation> SelectedCellInformation
        {
            get => _selectedCellInformation;
            set
            {
                if (_selectedCellInformation == value)
                {
                    return;
                }

                _selectedCellInformation = value;
                RaisePropertyChanged(nameof(SelectedCellInformation));
            }
        }

        /// <summary>
        /// Starts signalled so the first waiter passes at once; each holder calls Set when done, so
        /// scroll updates and readers take the bag one at a time.
        /// </summary>
        private readonly AutoResetEvent _scrollChangedEvent = new AutoResetEvent(true);
        private ScrollChangedEventHandler _scrollChangedEventHandler;
        private AllowPropertyEventHandler _allowPropertyEventHandler;
        private CancellationTokenSource _cancellationTokenSource;
        /// <summary>
        /// Replaced as a whole by each completed scroll update, never changed in place.
        /// </summary>
        private ConcurrentBag<Guid> _rowGuids = new ConcurrentBag<Guid>();
        /// <summary>
        /// Mirrors TrackVisibleRows as applied to the View; GetVisibleRowIds uses it to decide
        /// whether Ids are tracked.
        /// </summary>
        private bool _trackVisibleRows;
        /// <summary>
        /// Set when filter, group or sort settings start to change and cleared after the next
        /// EndSorting, so only those changes trigger the scroll into view.
        /// </summary>
        private bool _scrollItemIntoViewAfterFilterApplied;

        public static readonly DependencyProperty TrackVisibleRowsProperty =
            DependencyProperty.Register(nameof(TrackVisibleRows), typeof(bool), typeof(ZoomableGridControl), new PropertyMetadata(OnTrackVisibleRowsChangedCallback));

        public bool TrackVisibleRows
        {
            get => (bool)GetValue(TrackVisibleRowsProperty);
            set
            {
                if (Equals(_trackVisibleRows, value))
                {
                    return;
                }

                SetValue(TrackVisibleRowsProperty, value);
                RaisePropertyChanged(nameof(TrackVisibleRows));
            }
        }

        public static readonly DependencyProperty SerializeSearchTextProperty =
            DependencyProperty.Register(nameof(SerializeSearchText), typeof(bool), typeof(ZoomableGridControl), new PropertyMetadata(OnSerializeSearchTextChangedCallback));

        public ZoomableGridControl()
        {
            // Delegates are created once here, so the same instances can be added to and removed
            // from the View.
            Setup();
        }

        public ZoomableGridControl(IDataControlOriginationElement dataControlOriginationElement) : base(dataControlOriginationElement)
        {
            Setup();
        }

        public bool SerializeSearchText
        {
            get => (bool)GetValue(SerializeSearchTextProperty);
            set
            {
                if (Equals(SerializeSearchText, value))
                {
                    return;
                }

                SetValue(SerializeSearchTextProperty, value);
                RaisePropertyChanged(nameof(SerializeSearchText));
            }
        }

        private bool _exportingRaised;
        public bool IsExporting
        {
            get => _exportingRaised;
            set
            {
                if (Equals(_exportingRaised, value))
                {
                    return;
                }

                _exportingRaised = value;
                RaisePropertyChanged(nameof(IsExporting));
            }
        }

        private void Setup()
        {
            _scrollChangedEventHandler += ScrollChanged;
            _allowPropertyEventHandler += OnAllowProperty;
        }

        protected override void OnLoaded(object sender, RoutedEventArgs e)
        {
            base.OnLoaded(sender, e);

            EndSorting += OnEndSorting;
            Unloaded += OnUnloaded;
            FilterGroupSortChanging += OnFilterGroupSortChanging;
            DXSerializer.AddCreateCollectionItemEventHandler(this, CreateCollectionItemEventHandler);

            // The property callbacks do nothing while View is null, so the current values are
            // applied here once the control is loaded.
            AddHandlerForTrackVisibleRows(TrackVisibleRows);
            AddHandlerForDisableSerializingSearchText(SerializeSearchText);
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            EndSorting -= OnEndSorting;
            // The control unsubscribes from Unloaded too, and OnLoaded subscribes again if the
            // control is loaded again.
            Unloaded -= OnUnloaded;
            FilterGroupSortChanging -= OnFilterGroupSortChanging;
            DXSerializer.RemoveCreateCollectionItemEventHandler(this, CreateCollectionItemEventHandler);
            RemoveHandlerForTrackingVisibleRows();
        }

        private void OnFilterGroupSortChanging(object sender, FilterGroupSortChangingEventArgs e)
        {
            _scrollItemIntoViewAfterFilterApplied = true;
        }

        private void OnEndSorting(object sender, RoutedEventArgs e)
        {
            // The current item is kept in view after a filter, group or sort change, except while
            // exporting.
            if (CurrentItem != null && !IsExporting && _scrollItemIntoViewAfterFilterApplied)
            {
                View.ScrollIntoView(CurrentItem);
            }

            _scrollItemIntoViewAfterFilterApplied = false;
        }

        public HashSet<Guid> GetVisibleRowIds()
        {
            // Null, not an empty set, tells callers that tracking is off.
            if (!_trackVisibleRows)
            {
                return null;
            }

            _scrollChangedEvent.WaitOne();
            // The copy is taken while holding the event, so it never sees a half-replaced bag, and
            // later scrolls do not change it.
            var rowIds = new HashSet<Guid>(_rowGuids);
            _scrollChangedEvent.Set();
            return rowIds;
        }

        public IReadOnlyCollection<T> GetSelectedRowsByVisibleOrder<T>()
        {
            var selectedRows = SelectedItems;
            if (selectedRows == null || selectedRows.Count == 0)
            {
                // The collection expression yields an empty result when nothing is selected.
                return [];
            }

            var selectedObjects = selectedRows.Cast<T>().ToArray();
            var visibleOrder = new List<KeyValuePair<int, T>>();
            foreach (var obj in selectedObjects)
            {
                // Each selected object's row handle is looked up and turned into its visible
                // index.
                var rowHandle = DataController.FindRowByRowValue(obj, -1);
                var visibleIndex = GetRowVisibleIndexByHandle(rowHandle);
                // Selected objects that resolve to the same visible index keep their selection order.
                visibleOrder.Add(new KeyValuePair<int, T>(visibleIndex, obj));
            }

            // OrderBy is stable, so for example objects selected as C then A at visible indices 5
            // and 2 come back as A, C.
            return visibleOrder.OrderBy(x => x.Key).Select(item => item.Value).ToArray();
        }

        private void AddHandlerForTrackVisibleRows(bool value)
        {
            _trackVisibleRows = value;
            // Removing first means repeated calls never attach the handler twice; with false,
            // tracking simply stays off.
            RemoveHandlerForTrackingVisibleRows();
            if (!value)
            {
                return;
            }

            View.AddHandler(ScrollViewer.ScrollChangedEvent, _scrollChangedEventHandler);
        }

        private void RemoveHandlerForTrackingVisibleRows()
        {
            View.RemoveHandler(ScrollViewer.ScrollChangedEvent, _scrollChangedEventHandler);
        }

        private void AddHandlerForDisableSerializingSearchText(bool value)
        {
            RemoveHandlerForDisableSerializingSearchText();
            // The handler is attached only when SerializeSearchText is false, which is the
            // default.
            if (value)
            {
                return;
            }

            View.AddHandler(DXSerializer.AllowPropertyEvent, _allowPropertyEventHandler);
        }

        private void RemoveHandlerForDisableSerializingSearchText()
        {
            View.RemoveHandler(DXSerializer.AllowPropertyEvent, _allowPropertyEventHandler);
        }

        private IEnumerable<Guid> CurrentlyVisibleRowIds(int firstVisibleRowIndex, int? lastVisibleRowIndex)
        {
            // Enumerable.Range takes a count as its second argument, so the range runs from the
            // first index to the last index inclusive; e.g. first 10 and last 30 gives indices
            // 10 to 30. Rows that are not IIdentifiable or have invalid handles are skipped.
            return lastVisibleRowIndex == null ? new List<Guid>() : Enumerable.Range(firstVisibleRowIndex, Math.Max(0, lastVisibleRowIndex.Value - firstVisibleRowIndex + 1)).Aggregate(new List<Guid>(), (visibleRowIds, rowIndex) =>
            {
                var rowHandle = GetRowHandleByVisibleIndex(rowIndex);
                if (IsValidRowHandle(rowHandle) && GetRow(rowHandle) is IIdentifiable identifiable)
                {
                    visibleRowIds.Add(identifiable.Id);
                }

                return visibleRowIds;
            });
        }

        private int FirstVisibleRowIndex()
        {
            // TopRowIndex is the visible index of the first row shown at the top.
            return TopRowIndex;
        }

        private int? LastVisibleRowIndex()
        {
            var scrollViewer = LayoutTreeHelper.GetVisualChildren(this).OfType<ScrollViewer>().FirstOrDefault();
            // The viewport height plus the vertical offset is rounded by Convert.ToInt32; for
            // example, 20 and 10 give 30. The result is null when no ScrollViewer is found among
            // the visual children, which yields no Ids.
            return scrollViewer == null ? null : Convert.ToInt32(scrollViewer.ViewportHeight + scrollViewer.VerticalOffset);
        }

        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            // Without Ctrl, or with zoom off, the wheel scrolls as usual.
            if (Keyboard.Modifiers != ModifierKeys.Control || !EnableZoom)
            {
                base.OnPreviewMouseWheel(e);
                return;
            }
            // The wheel event is consumed so the grid does not also scroll while zooming.
            e.Handled = true;

            var zoomFactor = e.Delta > 0 ? 1.1d : 0.9d;
            var newGridFontSize = GridFontSize * zoomFactor;

            // For example, at 70 a step up gives 77, above 72, so the size stays at 70; at 12 it
            // becomes 13.2.
            if (newGridFontSize > MaximumFontSize || newGridFontSize < MinimumFontSize)
            {
                return;
            }

            GridFontSize *= zoomFactor;
        }

        private static void OnTrackVisibleRowsChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // A grid with no View yet is handled later by OnLoaded.
            if (sender is not ZoomableGridControl gridControl || gridControl.View == null)
            {
                return;
            }

            gridControl.AddHandlerForTrackVisibleRows((bool)e.NewValue);
        }

        private static void OnSerializeSearchTextChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (sender is not ZoomableGridControl gridControl || gridControl.View == null)
            {
                return;
            }

            gridControl.AddHandlerForDisableSerializingSearchText((bool)e.NewValue);
        }

        private static void OnAllowProperty(object sender, AllowPropertyEventArgs e)
        {
            // Search and filter strings are kept out of saved layouts, so a restored grid opens
            // unfiltered.
            if (e.DependencyProperty == DataViewBase.SearchStringProperty)
            {
                e.Allow = false;
            }

            if (e.DependencyProperty == DataControlBase.FilterStringProperty)
            {
                e.Allow = false;
            }
        }

        private void ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // An update whose token source is still set and already cancelled returns before doing
            // any work.
            if (_cancellationTokenSource?.IsCancellationRequested ?? false)
            {
                return;
            }

            // Cancels any update still in flight before this one starts.
            _cancellationTokenSource?.Cancel();

            try
            {
                _scrollChangedEvent.WaitOne();

                _cancellationTokenSource = new CancellationTokenSource();

                var firstVisibleRowIndex = FirstVisibleRowIndex();
                var lastVisibleRowIndex = LastVisibleRowIndex();
                // Aggregate builds the list eagerly, so the Ids are read here while the event is
                // held.
                var visibleRows = CurrentlyVisibleRowIds(firstVisibleRowIndex, lastVisibleRowIndex);

                // The bag is replaced only if the source was not cancelled while the Ids were
                // being computed.
                if (_cancellationTokenSource.IsCancellationRequested)
                {
                    return;
                }

                _rowGuids = new ConcurrentBag<Guid>(visibleRows);
                // Clearing the source marks this update as finished for the next scroll.
                _cancellationTokenSource = null;
            }
            finally
            {
                // Released in finally so an exception cannot leave GetVisibleRowIds waiting for
                // ever.
                _scrollChangedEvent.Set();
            }
        }

        private void CreateCollectionItemEventHandler(object sender, XtraCreateCollectionItemEventArgs e)
        {
            // Only total summary items being created during layout restore are handled; other
            // collections keep the serializer's items.
            if (e.CollectionName != nameof(TotalSummary))
            {
                return;
            }

            if (e.Collection is not GridSummaryItemCollection totalSummary)
            {
                return;
            }

            if (e.CollectionItem is not GridSummaryItem item)
            {
                return;
            }

            // The created item is swapped for a SerializableGridSummaryItem and handed back
            // through e.CollectionItem, so the restored values go into the replacement.
            totalSummary.Remove(item);
            var newSummaryItem = new SerializableGridSummaryItem();
            totalSummary.Add(newSummaryItem);
            e.CollectionItem = newSummaryItem;
        }
    }
}
