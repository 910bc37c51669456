/*
 * Prepares the options for the overhead cost estimates report: which schedule items to include,
 * which units to summarise and show totals for, which user-defined columns to display, and a set
 * of display settings. The constructor wires an item filter and three group selection lists so
 * that edits in them mark the options dirty. SetData then fills them from a report DTO and the
 * overhead cost schedule provider, restoring earlier choices when the options came from a view. It
 * clears the dirty flag last, so only later edits count as changes.
 */
using System;
using System.Linq;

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
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ItemSelectionModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostEstimate.OverheadCostEstimates
{
    public class OverheadCostEstimatesReportOptionsViewModel: CostEstimatesReportOptionsViewModel<OverheadCostEstimatesReportDisplayOptionsModel>
    {
        private readonly ClientInfrastructure.Providers.Interfaces.IOverheadCostScheduleProvider _overheadCostScheduleProvider;
        private readonly IProductEditionProvider                            _productEditionProvider;

        private CostScheduleItemSelectionViewModel _itemsFilter;

        public OverheadCostEstimatesReportOptionsViewModel(IClientEventBroker clientEventBroker, 
                                                           IUserPreferenceStore                  userPreferenceStore,
                                                           IProductEditionProvider               productEditionProvider,
                                                           ISecurityProvider                     securityProvider,
                                                           ClientInfrastructure.Providers.Interfaces.IOverheadCostScheduleProvider overheadCostScheduleProvider,
                                                           FormattingViewModel.Factory           formattingViewModelFactory): base(
            clientEventBroker,
            userPreferenceStore,
            securityProvider)
        {
            _overheadCostScheduleProvider = overheadCostScheduleProvider;
            _productEditionProvider       = productEditionProvider;

            ItemsFilter = new CostScheduleItemSelectionViewModel(formattingViewModelFactory, ReportOptionsModel.ItemSelectionFilter, true);
            // Any property change on the filter marks the options dirty, but only a change of
            // Filter itself is copied back into ReportOptionsModel.ItemSelectionFilter.
            ItemsFilter.PropertyChanged += (s, e) =>
                                           {
                                               if (e.PropertyName == nameof(CostScheduleItemSelectionViewModel.Filter))
                                               {
                                                   ReportOptionsModel.ItemSelectionFilter = ItemsFilter.Filter;
                                               }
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
            get=> _itemsFilter; 
            set
            {
                if (ReferenceEquals(_itemsFilter, value))
                    return;

                _itemsFilter = value;

                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// Each of these three flags queries the edition provider on every read and is true only at
        /// the ExpertEstimationLibrary edition or above; all three use the same threshold.
        /// </summary>
        public Boolean IsUnitSummariesVisible => _productEditionProvider.GetEdition().IsAtLeast(Editions.ExpertEstimationLibrary);

        public Boolean IsUnitsToDisplayVisible => _productEditionProvider.GetEdition().IsAtLeast(Editions.ExpertEstimationLibrary);

        public Boolean IsUserDefinedColumnsToDisplayVisible => _productEditionProvider.GetEdition().IsAtLeast(Editions.ExpertEstimationLibrary);

        public override void SetData(CostEstimatesReportDto dto)
        {
            // The lookup holds the provider's items by Id, and every DTO item needs a matching Id
            // here, because the indexer below throws KeyNotFoundException for an unknown one.
            var itemModelsById = _overheadCostScheduleProvider.Items.ToDictionaryWithCapacity(i => i.Id, i => (CostScheduleItemDataModel)i);
            ItemsFilter.SetData(dto.Items.Select(i => new CostScheduleItemSelectionModel(itemModelsById[i.Id], true)).ToArray());

            // Saved item selections and display settings are restored only when the options were
            // loaded from a view; otherwise the items stay as just loaded.
            if (ReportOptionsLoadedFromView)
            {
                // A null or empty saved list leaves every item as loaded. A non-empty list clears
                // IsSelected on each item whose Id is not in it, so saved Ids {2, 5} over items 1,
                // 2 and 5 deselect only item 1.
                if (!ReportOptionsModel.SelectedItemIds.IsNullOrEmpty())
                {
                    foreach (var item in ItemsFilter.Items.Where(i => !ReportOptionsModel.SelectedItemIds.Contains(i.Id)))
                    {
                        item.IsSelected = false;
                    }
                }

                // Display settings come from the user preference store, which creates them if
                // absent, and are migrated before six of their values are copied into the report
                // options.
                var displayOptions = _userPreferenceStore.GetOrCreate<OverheadCostEstimatesReportDisplayOptionsModel>();

                MigrateGeneralReportOptions(displayOptions);
                
                ReportOptionsModel.CostEstimateLineVisibility = displayOptions.CostEstimateLineVisibility;
                ReportOptionsModel.GroupResourceDepth         = displayOptions.GroupResourceDepth;
                ReportOptionsModel.ShowResourceList           = displayOptions.ShowResourceList;
                ReportOptionsModel.ShowDefineValue            = displayOptions.ShowDefineValue;
                ReportOptionsModel.ShowItemNotes              = displayOptions.ShowItemNotes;
                ReportOptionsModel.ItemNotesImageMode         = displayOptions.ItemNotesImageMode;
            }

            // Units are the distinct keys of every item's unit quantities, so items using {m, kg}
            // and {kg, h} give m, kg and h once each.
            var units = itemModelsById.Values.SelectMany(i=>i.ResourceUsage.UnitQuantities.Keys).Distinct().ToArray();
            
            // Both unit lists are built from the same units but are given different saved lists:
            // SelectedUnits for summaries and SelectedTotalUnits for totals.
            var unitsToSummarise = GetUnitItemSelectionModels(units, ReportOptionsModel.SelectedUnits);
            UnitsToSummarise.Load(unitsToSummarise);

            var unitsToDisplay = GetUnitItemSelectionModels(units, ReportOptionsModel.SelectedTotalUnits);
            UnitsToDisplay.Load(unitsToDisplay);

            // A missing column list yields an empty selection rather than null, and the columns
            // are sorted by name.
            var userDefinedColumnsToDisplay = dto.KnownUserDefinedColumns?.Select(c => new ItemSelectionModel() { Name = c.Name, Id = c.Id }).OrderBy(si => si.Name).ToArray() ?? Array.Empty<ItemSelectionModel>();
            UserDefinedColumnsToDisplay.Load(userDefinedColumnsToDisplay);
            // Loading the lists can raise their change handlers, so the dirty flag is cleared
            // last.
            IsDirty = false;
        }

        /// <summary>
        /// Only marks the options dirty; unlike the display-unit handler, it writes nothing back
        /// into ReportOptionsModel.
        /// </summary>
        private void UnitsToSummariseItemChanged(Object sender, EventArgs e)
        {
            SetDirty();
        }

        private void UnitsToDisplayItemChanged(Object sender, EventArgs e)
        {
            // The selected names are written back on each change, so SelectedTotalUnits mirrors
            // the display list.
            ReportOptionsModel.SelectedTotalUnits = UnitsToDisplay.SelectedItemNames.ToArray();
            SetDirty();
        }

        private void UserDefinedColumnsToDisplayItemChanged(object sender, EventArgs e)
        {
            SetDirty();
        }
    }
}
