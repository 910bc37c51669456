/*
 * Holds the editable options for a direct cost estimate report. The constructor creates an item
 * filter and three group selection models (units to summarise, units to display, user-defined
 * columns), and hooks each so that a change marks the options dirty. SetData must then be called
 * with the report DTO to fill them: items come from the direct cost schedule provider, matched by
 * id. When the options came from a saved view, SetData also re-applies the saved item ids and
 * copies display settings from the user's global preferences. It then loads the unit and column
 * choices and clears the dirty flag.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ItemSelectionModels;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.DirectCostEstimates
{
    public class DirectCostEstimatesReportOptionsViewModel : CostEstimatesReportOptionsViewModel<DirectCostEstimatesReportDisplayOptionsModel>, IDirectCostEstimatesReportOptionsViewModel
    {
        private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
        private readonly IProductEditionProvider _productEditionProvider;
        private CostScheduleItemSelectionViewModel _itemsFilter;

        public DirectCostEstimatesReportOptionsViewModel(IClientEventBroker clientEventBroker, IUserPreferenceStore userPreferenceStore,
            IProductEditionProvider productEditionProvider, ISecurityProvider securityProvider, IDirectCostScheduleProvider directCostScheduleProvider, FormattingViewModel.Factory formattingViewModelFactory) : base(clientEventBroker, userPreferenceStore, securityProvider)
        {
            _directCostScheduleProvider = directCostScheduleProvider;
            _productEditionProvider = productEditionProvider;

            // The filter starts from the saved filter string in
            // ReportOptionsModel.ItemSelectionFilter, so an earlier filter is shown again.
            ItemsFilter = new CostScheduleItemSelectionViewModel(formattingViewModelFactory, ReportOptionsModel.ItemSelectionFilter, true);
            ItemsFilter.PropertyChanged += (s, e) =>
            {
                // Only a Filter change is copied back to the options model, but every property
                // change, such as a selection change, still marks the options dirty.
                if (e.PropertyName == nameof(CostScheduleItemSelectionViewModel.Filter))
                    ReportOptionsModel.ItemSelectionFilter = ItemsFilter.Filter;
                IsDirty = true;
            };

            UnitsToSummarise = new GroupItemSelectionModel();
            UnitsToSummarise.DirtyChanged += UnitsToSummariseItemChanged;

            UnitsToDisplay = new GroupItemSelectionModel();
            UnitsToDisplay.DirtyChanged += UnitsToDisplayItemChanged;

            UserDefinedColumnsToDisplay = new GroupItemSelectionModel();
            UserDefinedColumnsToDisplay.DirtyChanged += UserDefinedColumnsToDisplayItemChanged;

        }

        public CostScheduleItemSelectionViewModel ItemsFilter
        {
            get => _itemsFilter;
            set
            {
                // The object cast makes this a reference comparison, so assigning the same
                // instance raises no notification.
                if ((object)_itemsFilter == value) return;
                _itemsFilter = value;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// All three sections need at least the Advanced edition, and the edition is queried again
        /// on every read.
        /// </summary>
        public bool IsUnitSummariesVisible => _productEditionProvider.GetEdition().IsAtLeast(Editions.Advanced);
        public bool IsUnitsToDisplayVisible => _productEditionProvider.GetEdition().IsAtLeast(Editions.Advanced);
        public bool IsUserDefinedColumnsToDisplayVisible => _productEditionProvider.GetEdition().IsAtLeast(Editions.Advanced);

        public override void SetData(CostEstimatesReportDto dto)
        {
            // Builds a lookup from item id to provider item, so each DTO item can be resolved in a
            // single step.
            var itemModelsById = _directCostScheduleProvider.Items.ToDictionaryWithCapacity(i => i.Id, i => (CostScheduleItemDataModel)i);
            // Each DTO item is wrapped with the provider item that has the same id. A DTO id that
            // the provider does not hold makes the indexer throw KeyNotFoundException.
            ItemsFilter.SetData(dto.Items.Select(i => new CostScheduleItemSelectionModel(itemModelsById[i.Id], true)).ToArray());

            // Only applies when the options were restored from a saved view rather than taken from
            // user preferences.
            if (ReportOptionsLoadedFromView)
            {
                if (!ReportOptionsModel.SelectedItemIds.IsNullOrEmpty())
                {
                    // when client saves a printout with a new field, it also stores the selected ids, not only filter string 
                    // need to unselect the other items that don't match the filter string or it will include those when printing
                    foreach (var cc in ItemsFilter.Items.Where(i => !ReportOptionsModel.SelectedItemIds.Contains(i.Id)))
                    {
                        cc.IsSelected = false;
                    }
                }

                // options are loaded initially from global user preferences
                // but when user re-generates reports from the Printouts view, options need to be taken from there
                var regularCostEstimateOptionsModel = _userPreferenceStore.GetOrCreate<DirectCostEstimatesReportDisplayOptionsModel>(false);
                // The global preferences are migrated before their display values are copied over
                // the view's options.
                MigrateGeneralReportOptions(regularCostEstimateOptionsModel);
                ReportOptionsModel.CostEstimateLineVisibility = regularCostEstimateOptionsModel.CostEstimateLineVisibility;
                ReportOptionsModel.GroupResourceDepth = regularCostEstimateOptionsModel.GroupResourceDepth;
                ReportOptionsModel.ShowResourceList = regularCostEstimateOptionsModel.ShowResourceList;
                ReportOptionsModel.ShowDefineValue = regularCostEstimateOptionsModel.ShowDefineValue;
                ReportOptionsModel.SubstituteLineResourceDescription = regularCostEstimateOptionsModel.SubstituteLineResourceDescription;
                ReportOptionsModel.ShowItemNotes = regularCostEstimateOptionsModel.ShowItemNotes;
                ReportOptionsModel.ItemNotesImageMode = regularCostEstimateOptionsModel.ItemNotesImageMode;
            }

            // Unit names are the union of the unit keys across all provider items, with duplicates
            // removed in first-seen order. For example, items with units m2 and hr, and with hr
            // alone, give m2, hr.
            var unitNames = itemModelsById.Values.SelectMany(i => i.ResourceUsage.UnitQuantities.Keys).Distinct().ToArray();
            var unitsToSummariseItemSelectionModels = GetUnitItemSelectionModels(unitNames, ReportOptionsModel.SelectedUnits);
            UnitsToSummarise.Load(unitsToSummariseItemSelectionModels);

            // Uses the same unit names as the summary list, but marks them from SelectedTotalUnits
            // instead of SelectedUnits.
            var unitsToDisplayItemSelectionModels = GetUnitItemSelectionModels(unitNames, ReportOptionsModel.SelectedTotalUnits);
            UnitsToDisplay.Load(unitsToDisplayItemSelectionModels);

            // A null column list gives an empty selection. Otherwise the columns are sorted by
            // name for display.
            var userDefinedColumnsToDisplayItemSelectionModels = dto.KnownUserDefinedColumns?
                .Select(c => new ItemSelectionModel
                {
                    Name = c.Name,
                    Id = c.Id
                }).OrderBy(si => si.Name).ToArray() ?? new ItemSelectionModel[0];
            UserDefinedColumnsToDisplay.Load(userDefinedColumnsToDisplayItemSelectionModels);

            // Cleared last, so the options start clean after loading, whatever the steps above
            // set.
            IsDirty = false;
        }

        /// <summary>
        /// Marks the options dirty without writing the selected units back to the options model.
        /// </summary>
        private void UnitsToSummariseItemChanged(object sender, EventArgs e)
        {
            SetDirty();
        }

        private void UnitsToDisplayItemChanged(object sender, EventArgs e)
        {
            // Replaces the stored total units with the current selection on every change, which
            // keeps the options model in step with the list.
            ReportOptionsModel.SelectedTotalUnits = UnitsToDisplay.SelectedItemNames.ToArray();
            SetDirty();
        }

        /// <summary>
        /// Marks the options dirty only. Column choices are not copied into the options model here.
        /// </summary>
        private void UserDefinedColumnsToDisplayItemChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
    }
}
