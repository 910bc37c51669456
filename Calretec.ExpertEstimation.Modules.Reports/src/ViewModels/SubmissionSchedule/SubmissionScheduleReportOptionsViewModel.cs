/*
 * Holds the option state for the submission schedule report and turns it into a readable summary.
 * The constructor wires three group selections and an item filter so that every change marks the
 * options dirty; unit, factor and filter changes are also copied back into ReportOptionsModel.
 * SetData runs when report data arrives. It builds the item filter from the direct cost schedule
 * provider, resolves the sales tax label, reapplies saved item selections, loads columns, units
 * and carbon factors, and finally clears the dirty flag. Summary lists the active options,
 * followed by the base class's lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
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
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ItemSelectionModels;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SubmissionSchedule;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubmissionSchedule;

public class SubmissionScheduleReportOptionsViewModel : ReportOptionsViewModel<SubmissionScheduleDisplayOptionsModel, SubmissionScheduleReportDto>
{
    private readonly IProductEditionProvider _productEditionProvider;
    private readonly IDirectCostScheduleProvider _directCostScheduleProvider;

    #region Backing Fields

    /// <summary>
    /// Label used throughout Summary; once SetData has run it is never null or empty, because of
    /// the fallback there.
    /// </summary>
    private string _salesTaxName;
    private CostScheduleItemSelectionViewModel _itemsFilter;

    #endregion

    #region Properties    

    /// <summary>
    /// Unlike units and factors, this selection is not written into ReportOptionsModel here;
    /// LoadLookupData reads its own SelectedItemIds so that checked columns survive a reload.
    /// </summary>
    public GroupItemSelectionModel UserDefinedColumns { get; } = new GroupItemSelectionModel();

    public GroupItemSelectionModel UnitsToDisplay { get; } = new GroupItemSelectionModel();

    public GroupItemSelectionModel FactorsToDisplay { get; } = new GroupItemSelectionModel();

    public SubmissionScheduleReportOptionsViewModel(IClientEventBroker clientEventBroker, IUserPreferenceStore userPreferenceStore, IProductEditionProvider productEditionProvider, ISecurityProvider securityProvider, IDirectCostScheduleProvider directCostScheduleProvider, FormattingViewModel.Factory formattingViewModelFactory) : base(clientEventBroker, securityProvider, userPreferenceStore)
    {
        _productEditionProvider = productEditionProvider;
        _directCostScheduleProvider = directCostScheduleProvider;

        UserDefinedColumns.DirtyChanged += UserDefinedColumnsDirtyChanged;
        UnitsToDisplay.DirtyChanged += UnitsToDisplayDirtyChanged;
        FactorsToDisplay.DirtyChanged += FactorsToDisplayDirtyChanged;
        // The filter starts from whatever ItemSelectionFilter the options model already holds.
        ItemsFilter = new CostScheduleItemSelectionViewModel(formattingViewModelFactory, ReportOptionsModel.ItemSelectionFilter, true);
        // Any property change on the filter marks the options dirty, but only a change to Filter
        // is written back into the model.
        ItemsFilter.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(CostScheduleItemSelectionViewModel.Filter))
                ReportOptionsModel.ItemSelectionFilter = ItemsFilter.Filter;

            IsDirty = true;
        };
    }

    public string SalesTaxName
    {
        get { return _salesTaxName; }
        private set
        {
            // The comparison is ordinal, so a change in letter case alone still raises a
            // notification.
            if (string.Equals(_salesTaxName, value, StringComparison.Ordinal)) return;
            _salesTaxName = value;
            NotifyOfPropertyChange();
        }
    }

    public CostScheduleItemSelectionViewModel ItemsFilter
    {
        get { return _itemsFilter; }
        private set
        {
            if (Equals(_itemsFilter, value)) return;
            _itemsFilter = value;
            NotifyOfPropertyChange();
        }
    }

    public override IEnumerable<string> Summary
    {
        get
        {
            // Witness lines are only reported under signature lines, so the witness option has no
            // summary line while signatures are off.
            if (ReportOptionsModel.ShowSignature)
            {
                yield return "Show signature lines";
                if (ReportOptionsModel.ShowWitness)
                    yield return "Show witness lines";
            }
            if (ReportOptionsModel.ShowProjectTotal)
                yield return "Show project total";
            else
                yield return "Hide project total";
            if (ReportOptionsModel.ShowExcludeSalesTaxStatement)
                yield return "Show \"Excludes " + SalesTaxName + "\" statement";
            // Any value other than SellTotalExcludingTax is described as including tax.
            if (ReportOptionsModel.DisplayedSellTotal == Enums.SpreadResultsDisplayedSellTotal.SellTotalExcludingTax)
                yield return "Show Sell Totals excluding " + SalesTaxName;
            else
                yield return "Show Sell Totals including " + SalesTaxName;
            if (ReportOptionsModel.ShowSalesTaxTotals)
                yield return "Show " + SalesTaxName + " totals";
            if (ReportOptionsModel.ShowTermsAndConditions)
                yield return "Show Terms & Conditions";
            if (ReportOptionsModel.ShowResourceTypeValues)
                yield return "Show Base Resource Type Sell Values";
            // For example, 2 of 5 loaded units selected yields "2/5 units selected"; the line is
            // skipped while no units are loaded.
            if (UnitsToDisplay != null && UnitsToDisplay.Items.Any())
                yield return string.Format("{0}/{1} units selected", UnitsToDisplay.Items.Count(u => u.IsSelected), UnitsToDisplay.Items.Count);
            if (FactorsToDisplay != null && FactorsToDisplay.Items.Any())
                yield return string.Format("{0}/{1} Carbon Factors selected", FactorsToDisplay.Items.Count(u => u.IsSelected), FactorsToDisplay.Items.Count);
            if (UserDefinedColumns != null && UserDefinedColumns.Items.Any())
                yield return UserDefinedColumns.Items.Count(udc => udc.IsSelected) + "/" + UserDefinedColumns.Items.Count + " user defined columns selected";
            if (ReportOptionsModel.HideProvisionalSuffixFromProvisionalItemDescriptions)
                yield return "Remove \"(Provisional)\" suffix from Provisional sum item descriptions";
            if (ReportOptionsModel.ShowPercentageCvColumn)
                yield return "Show %CV per Item as a column";

            // Base summary lines always come after this report's own lines.
            foreach (var baseInfo in base.Summary)
                yield return baseInfo;
        }
    }

    /// <summary>
    /// Property that determines if the Selecting Unit is visible in the edition
    /// </summary>
    public bool IsSelectUnitVisible => _productEditionProvider.GetEdition().IsAtLeast(Editions.QTO);

    #endregion

    public override void SetData(SubmissionScheduleReportDto dto)
    {
        // Every item id in the dto must exist among the provider's items, or the indexer on the
        // next line throws.
        var itemModelsById = _directCostScheduleProvider.Items.ToDictionaryWithCapacity(i => i.Id, i => (CostScheduleItemDataModel)i);
            
        ItemsFilter.SetData(dto.Items.Select(i => new CostScheduleItemSelectionModel(itemModelsById[i.Id], true)).ToArray());
        // A null or empty name from the dto falls back to "Sales Tax".
        SalesTaxName = string.IsNullOrEmpty(dto.SalesTaxName)
            ? "Sales Tax"
            : dto.SalesTaxName;

        // Saved ids are only reapplied when options came from a view and the list has entries, and
        // the loop only turns selection off. For example, saved ids 3 and 7 over items 3, 5 and 7
        // deselect item 5 alone.
        if (ReportOptionsLoadedFromView && !ReportOptionsModel.SelectedItemIds.IsNullOrEmpty())
        {
            foreach (var itemFilterResult in ItemsFilter.Items.Where(i => !ReportOptionsModel.SelectedItemIds.Contains(i.Id)))
                itemFilterResult.IsSelected = false;
        }

            
        LoadLookupData(dto);

        // Cleared last, so that dirty marking raised while the filter and selections were loaded
        // above does not carry into the freshly loaded state.
        IsDirty = false;
    }

    /// <summary>
    /// Each group is reloaded only when the dto has entries for it; a null or empty collection
    /// leaves that group's previous contents in place.
    /// </summary>
    private void LoadLookupData(SubmissionScheduleReportDto dto)
    {
        if (!dto.UserDefinedColumns.IsNullOrEmpty())
        {
            // The current selection is read before reloading, so a column stays checked across a
            // refresh if its key is still present; columns are sorted by name.
            var selectedColumnIds = UserDefinedColumns.SelectedItemIds;
            var selection = dto.UserDefinedColumns
                .Select(udc => new ItemSelectionModel { Id = udc.Key, Name = udc.Value, IsSelected = selectedColumnIds.Contains(udc.Key) })
                .OrderBy(udc => udc.Name)
                .ToArray();
            UserDefinedColumns.Load(selection);
        }

        if (!dto.UnitTotals.IsNullOrEmpty())
        {
            // Units are sorted by name and matched against SelectedUnits by name.
            var selection = dto.UnitTotals.Keys
                .OrderBy(unit => unit)
                .Select(unit => GetSelectionModel(unit, ReportOptionsModel.SelectedUnits))
                .ToArray();

            UnitsToDisplay.Load(selection);
        }            

        if (!dto.CarbonFactors.IsNullOrEmpty())
        {
            // Factors keep the dto's order and are matched by name, but they take their Id from
            // the dto.
            var selection = dto.CarbonFactors
               .Select(factor =>
               {
                   var selectionModel = GetSelectionModel(factor.Name, ReportOptionsModel.SelectedFactors);
                   selectionModel.Id = factor.Id;
                   return selectionModel;
               })
               .ToArray();

            FactorsToDisplay.Load(selection);
        }
    }

    /// <summary>
    /// An item is selected only when options came from a view and its name is in the saved list.
    /// Otherwise, for example on first use, every unit and factor starts unselected.
    /// </summary>
    private ItemSelectionModel GetSelectionModel(string name, string[] selectedItems)
    {
        var selectAll = ReportOptionsLoadedFromView && selectedItems != null && selectedItems.Contains(name);
        return new ItemSelectionModel { Name = name, IsSelected = selectAll };
    }

    /// <summary>
    /// Column changes only mark the options dirty, because their selection is held in
    /// UserDefinedColumns itself.
    /// </summary>
    private void UserDefinedColumnsDirtyChanged(object sender, EventArgs e)
    {
        SetDirty();
    }

    private void UnitsToDisplayDirtyChanged(object sender, EventArgs e)
    {
        // Names are stored, not ids, because GetSelectionModel matches on names at the next load.
        ReportOptionsModel.SelectedUnits = UnitsToDisplay.SelectedItemNames.ToArray();
        SetDirty();
    }

    private void FactorsToDisplayDirtyChanged(object sender, EventArgs e)
    {
        // Factors are also stored by name even though they carry an Id, matching how
        // GetSelectionModel restores them.
        ReportOptionsModel.SelectedFactors = FactorsToDisplay.SelectedItemNames.ToArray();
        SetDirty();
    }
}
