/*
 * Serves two view model types, DirectCostItemAllocationContentViewModel and
 * OverheadCostItemAllocationViewModel. Each callback switches on DataContext and ignores any other
 * type. The grid's custom summary is computed by the view model, and the HandleViewModelMessage
 * methods either refresh that summary or resize the LineNumber column. The grid filter is copied
 * from the view model when the DataContext changes and when the view model reports a
 * FilterCriteria change. The PropertyChanged subscription moves with each DataContext change, so
 * only the current view model drives the filter.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.ViewModels.ProjectSummary.SpecificMargin;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary.SpecificMargin;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.Client.Views.ProjectSummary.SpecificMargin
{
    /// <summary>
    /// The item allocation grid of the specific margin popups (direct cost items, and overhead cost
    /// items through [UseView]). The view model computes the estimated total summary and sets the
    /// filter; the view refreshes the summary and fits the line-number column when told to.
    /// </summary>
    public partial class DirectCostItemAllocationContentView : UserControl, IHaveAGrid
    {
        /// <summary>
        /// The view model currently subscribed to, kept so its handler can be detached when
        /// DataContext is replaced.
        /// </summary>
        private INotifyPropertyChanged _viewModel;

        public DirectCostItemAllocationContentView()
        {
            InitializeComponent();
            // Hooked once in the constructor, so each custom summary of the grid is computed by
            // whichever view model is current when it fires.
            AllocationItems.CustomSummary += AllocationItems_OnCustomSummary;
            DataContextChanged += OnDataContextChanged;
        }

        public ZoomableGridControl Grid => AllocationItems;

        public void HandleViewModelMessage(EstimatedTotalUpdatedClientMessage message)
        {
            // Makes the grid recalculate its total summary, which raises CustomSummary again and
            // takes the new value from the view model.
            AllocationItems.UpdateTotalSummary();
        }

        public void HandleViewModelMessage(BestFitDirectLineNumberClientMessage message)
        {
            ApplyLineNumberBestFit();
        }

        public void HandleViewModelMessage(BestFitOverheadLineNumberClientMessage message)
        {
            ApplyLineNumberBestFit();
        }

        /// <summary>
        /// Line-number indent grows with nesting: depth 1 gives 40 and each further level adds 16.
        /// </summary>
        private void ApplyLineNumberBestFit()
        {
            int depth;
            switch (DataContext)
            {
                case DirectCostItemAllocationContentViewModel direct:
                    depth = NestedItemHelper.GetMaxDepth(direct.Items);
                    break;
                case OverheadCostItemAllocationViewModel overhead:
                    depth = NestedItemHelper.GetMaxDepth(overhead.Items);
                    break;
                default:
                    // Any other DataContext leaves the column width as it is.
                    return;
            }

            // For example, a maximum depth of 3 gives 40 + 2 * 16 = 72.
            LineNumber.Width = 40 + (depth - 1) * 16;
        }

        private void AllocationItems_OnCustomSummary(object sender, CustomSummaryEventArgs e)
        {
            switch (DataContext)
            {
                case DirectCostItemAllocationContentViewModel direct:
                    direct.CustomSummary(e);
                    break;
                case OverheadCostItemAllocationViewModel overhead:
                    overhead.CustomSummary(e);
                    break;
            }
        }

        /// <summary>
        /// The grid's filter follows the view model's FilterCriteria.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_viewModel != null)
            {
                // Detaching first stops a replaced view model from still pushing its filter into
                // this grid.
                _viewModel.PropertyChanged -= ViewModel_OnPropertyChanged;
            }

            _viewModel = DataContext as INotifyPropertyChanged;
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += ViewModel_OnPropertyChanged;
            }

            // Applied at once, so a new view model's current filter shows without waiting for a
            // change notification. With a DataContext of neither type, the grid keeps its previous
            // filter.
            ApplyFilterCriteria();
        }

        private void ViewModel_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only this property name triggers a change; the string must match the view models'
            // FilterCriteria property.
            if (e.PropertyName == "FilterCriteria")
            {
                ApplyFilterCriteria();
            }
        }

        private void ApplyFilterCriteria()
        {
            switch (DataContext)
            {
                case DirectCostItemAllocationContentViewModel direct:
                    AllocationItems.FilterCriteria = direct.FilterCriteria;
                    break;
                case OverheadCostItemAllocationViewModel overhead:
                    AllocationItems.FilterCriteria = overhead.FilterCriteria;
                    break;
            }
        }
    }
}
