/*
 * Options screen for the overhead cost summary report. The constructor fills the sort choices and
 * builds an item filter that writes back to the options model. SetData then loads the overhead
 * schedule items named in the DTO, narrows the selection to the saved item ids, takes two flags
 * from the general saved preferences and fills the base lists. Summary turns the current options
 * into the text lines shown to the user, followed by the base class lines.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostSummary.OverheadCostSummary
{
    using System.Collections.Generic;

    using ClientInfrastructure.EventsBroker;
    using ClientInfrastructure.Providers;
    using ClientInfrastructure.Providers.Interfaces;
    using ClientInfrastructure.Storage;
    using ClientInfrastructure.ViewModels;

    using Extensions;

    using Models.OptionModels.CostSummary;
    using Models.OptionModels.ItemSelectionModels;
    using ExpertEstimation.Extensions;

    using Properties;

    using Security;
    using System.Linq;

    using Dtos.Reports;

    public sealed class OverheadCostSummaryReportOptionsViewModel
        : CostSummaryReportOptionsViewModelBase<OverheadCostSummaryReportDisplayOptionsModel, CostSummaryReportDto>
    {
        /// <summary>
        /// Supplies the full schedule items that SetData looks up by the ids in the DTO.
        /// </summary>
        private readonly IOverheadCostScheduleProvider _overheadCostScheduleProvider;

        public OverheadCostSummaryReportOptionsViewModel(
            IClientEventBroker clientEventBroker,
            IUserPreferenceStore userPreferenceStore,
            IProductEditionProvider productEditionProvider,
            ISecurityProvider securityProvider,
            IOverheadCostScheduleProvider overheadCostScheduleProvider,
            FormattingViewModel.Factory formattingViewModelFactory)
            : base(
                clientEventBroker,
                securityProvider,
                userPreferenceStore,
                productEditionProvider)
        {
            _overheadCostScheduleProvider = overheadCostScheduleProvider;

            // Must run before Summary is read, because Summary indexes SortByOptions.
            InitializeSortByOptions();

            // Starts from the filter already held in the options model, so a saved filter is shown
            // again.
            ItemsFilter = new CostScheduleItemSelectionViewModel(
                formattingViewModelFactory,
                ReportOptionsModel.ItemSelectionFilter,
                false);
            // Any property change on the filter marks the screen dirty, but only a change of
            // Filter is copied back into the options model.
            ItemsFilter.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(ItemsFilter.Filter))
                {
                    ReportOptionsModel.ItemSelectionFilter = ItemsFilter.Filter;
                }

                IsDirty = true;
            };
        }

        public override IEnumerable<string> Summary
        {
            get
            {
                if (ReportOptionsModel.ShowResourceTypeTotals)
                    yield return Resources.ShowResourceTypeTotalsSummary;

                if (ReportOptionsModel.ShowResourceTypeRates)
                    yield return Resources.ShowResourceTypeRatesSummary;

                // ReportOptionsModel.SortBy must be a key of SortByOptions, that is, the name of a
                // property with CanSortByPropertyAttribute. Any other value makes the indexer
                // throw KeyNotFoundException while the summary is being enumerated.
                yield return string.Format(
                    Resources.SortingFormattedSummary,
                    SortByOptions[ReportOptionsModel.SortBy],
                    ReportOptionsModel.SortDescending
                        ? Resources.Descending
                        : Resources.Ascending);

                if (ReportOptionsModel.ShowOnlyItemsWithQuantity)
                    yield return Resources.OnlyIncludeItemsWithQuantitySummary;

                // Skipped when the DTO had no units. With 5 units of which 2 are selected, the
                // line reads "2/5 units selected".
                if (UnitsToDisplay.Items.Any())
                {
                    yield return $"{UnitsToDisplay.Items.Count(itemSelection => itemSelection.IsSelected)}/{UnitsToDisplay.Items.Count} units selected";
                }

                if (UserDefinedColumns.Items.Any())
                {
                    yield return $"{UserDefinedColumns.Items.Count(itemSelection => itemSelection.IsSelected)}/{UserDefinedColumns.Items.Count} user defined columns selected";
                }

                if (ReportOptionsModel.ShowAnticipatedTotals)
                    yield return Resources.ShowAnticipatedTotalsSummary;

                if (ReportOptionsModel.ShowDefineValue)
                    yield return "Show define values";

                // The base lines always come last, after the cost summary lines.
                foreach (string summary in base.Summary)
                    yield return summary;
            }
        }

        public override void SetData(CostSummaryReportDto dto)
        {
            // Indexes the provider's items by id so that each DTO item can be resolved. Every id
            // in dto.Items must be present here, or the lookup below throws KeyNotFoundException.
            var itemModelsById = _overheadCostScheduleProvider.Items.ToDictionaryWithCapacity(
                i => i.Id,
                i => (ClientInfrastructure.Models.CostSchedule.CostScheduleItemDataModel)i);

            ItemsFilter.SetData(dto.Items
                .Select(i =>
                    new CostScheduleItemSelectionModel(
                        itemModelsById[i.Id],
                        true))
                .ToArray());

            if (ReportOptionsLoadedFromView)
            {
                // A null or empty saved id list leaves every item as it was created. Otherwise
                // each item whose id is not saved is deselected; with items 1, 2 and 3 and saved
                // ids {2}, items 1 and 3 are deselected.
                if (!ReportOptionsModel.SelectedItemIds.IsNullOrEmpty())
                {
                    foreach (var i in ItemsFilter.Items.Where(
                        i => !ReportOptionsModel.SelectedItemIds.Contains(i.Id)))
                    {
                        i.IsSelected = false;
                    }
                }

                // These two flags come from the separately stored general options, after
                // MigrateGeneralReportOptions has been applied, not from the view's own saved
                // options.
                var generalOptions = _userPreferenceStore.GetOrCreate<OverheadCostSummaryReportDisplayOptionsModel>(false);
                MigrateGeneralReportOptions(generalOptions);

                ReportOptionsModel.ShowAnticipatedTotals = generalOptions.ShowAnticipatedTotals;
                ReportOptionsModel.ShowDefineValue = generalOptions.ShowDefineValue;
            }

            LoadLookupData(dto);

            // Cleared last, after all the loading steps, so the newly loaded state is not reported
            // as a user change.
            IsDirty = false;
        }
    }
}
