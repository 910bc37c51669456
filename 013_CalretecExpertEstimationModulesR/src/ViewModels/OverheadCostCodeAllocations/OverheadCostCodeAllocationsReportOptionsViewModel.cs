using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ItemSelectionModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.OverheadCostCodeAllocations;

/// <summary>
/// Options for the overhead cost code allocations report, adding an item selection filter on top of
/// the shared code allocation options.
/// </summary>
public sealed class OverheadCostCodeAllocationsReportOptionsViewModel
    : CodeAllocationsReportOptionsViewModelBase<
        OverheadCostScheduleCodeAllocationsReportOptions,
        CostScheduleCodeAllocationsReportDto
    >
{
    private readonly IOverheadCostScheduleProvider _overheadCostScheduleProvider;

    /// <summary>
    /// Set in the constructor, so it is never null after construction.
    /// </summary>
    private CostScheduleItemSelectionViewModel itemsFilter = null!;

    public CostScheduleItemSelectionViewModel ItemsFilter
    {
        get => this.itemsFilter;
        set
        {
            if (ReferenceEquals(this.itemsFilter, value))
                return;

            this.itemsFilter = value;
            this.NotifyOfPropertyChange();
        }
    }

    public OverheadCostCodeAllocationsReportOptionsViewModel(
        IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider,
        IUserPreferenceStore userPreferenceStore,
        IOverheadCostScheduleProvider overheadCostScheduleProvider,
        FormattingViewModel.Factory formattingViewModelFactory
    )
        : base(clientEventBroker, securityProvider, userPreferenceStore)
    {
        this._overheadCostScheduleProvider = overheadCostScheduleProvider;
        // The filter starts from the filter stored in the options model, so a saved selection is
        // restored.
        this.ItemsFilter = new CostScheduleItemSelectionViewModel(
            formattingViewModelFactory,
            this.ReportOptionsModel.ItemSelectionFilter,
            disableDrilldownOnLeafRowClick: true
        );

        // Filter changes are copied back into the options model so they are saved, and any change
        // to the filter marks the options dirty.
        this.ItemsFilter.PropertyChanged += (sender, args) =>
        {
            if (args.PropertyName is nameof(CostScheduleItemSelectionViewModel.Filter))
                this.ReportOptionsModel.ItemSelectionFilter = this.ItemsFilter.Filter;

            this.IsDirty = true;
        };
    }

    /// <summary>
    /// Rebuilds the selectable items from the report lines, each one selected at first.
    /// </summary>
    public override void SetData(CostScheduleCodeAllocationsReportDto dto)
    {
        var itemModelsById = this
            ._overheadCostScheduleProvider.Items.ToDictionaryWithCapacity(
                item => item.Id,
                item => item
            );

        // Every line id must exist in the provider's items, or the dictionary lookup throws
        // KeyNotFoundException.
        var itemSelectionModels = dto
            .Lines.Select(line => new CostScheduleItemSelectionModel(
                itemModelsById[line.Id],
                true
            ))
            .ToArray();

        this.ItemsFilter.SetData(itemSelectionModels);

        // When the options came from a saved view, the saved item selection is applied after the
        // items are rebuilt, then the stored general options are migrated.
        if (this.ReportOptionsLoadedFromView)
        {
            this.LoadSelectedItemIds();

            var storedOptions =
                this._userPreferenceStore.GetOrCreate<OverheadCostScheduleCodeAllocationsReportOptions>();
            this.MigrateGeneralReportOptions(storedOptions);
        }

        // The base call comes last, so the filter data is already in place.
        base.SetData(dto);
    }

    /// <summary>
    /// An empty or null saved selection leaves every item selected, rather than deselecting all of
    /// them.
    /// </summary>
    private void LoadSelectedItemIds()
    {
        var selectedItemIds = this.ReportOptionsModel.SelectedItemIds;
        if (selectedItemIds.IsNullOrEmpty())
            return;

        foreach (var item in this.ItemsFilter.Items)
        {
            if (!selectedItemIds.Contains(item.Id))
            {
                item.IsSelected = false;
            }
        }
    }
}
