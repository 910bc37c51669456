/*
 * Drives the options panel for a group-resources report. It holds a picker of group resources and
 * four selection lists: units to summarise, user defined columns, units to display and carbon
 * factors. A change in any of them marks the options dirty. SetData fetches resources and folders
 * through a client request, works out which resources start selected, copies stored settings when
 * the options came from a saved view, and then fills the lookup lists. The message handlers keep
 * the picker in step with later resource changes. Summary turns the current options into readable
 * lines and adds the base class lines after them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.GroupResource;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Resource;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Resource;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.GroupResource;

public class GroupResourcesReportOptionsViewModel : ReportOptionsViewModel<
        ProjectGroupResourcesReportDisplayOptionsModel, ProjectGroupResourcesReportDto>,
    IHandle<ResourcesChangedClientMessage>,
    IHandle<ResourceResultsCalculatedClientMessage>,
    IHandle<ResourceUseInProjectCalculatedClientMessage>
{
    private readonly IProductEditionProvider _productEditionProvider;
    /// <summary>
    /// Backing field for ItemsFilter, replaced only through the property setter.
    /// </summary>
    private ResourceSelectionViewModel itemsFilter;

    public GroupResourcesReportOptionsViewModel(IClientEventBroker clientEventBroker,
        IUserPreferenceStore userPreferenceStore, ISecurityProvider securityProvider,
        FormattingViewModel.Factory formattingViewModelFactory, IProductEditionProvider productEditionProvider) : base(
        clientEventBroker, securityProvider, userPreferenceStore)
    {
        _productEditionProvider = productEditionProvider;
        ItemsFilter = new ResourceSelectionViewModel(clientEventBroker, securityProvider,
            formattingViewModelFactory());
        // Any property change in the picker sets IsDirty and raises a change for Summary, so the
        // summary tracks the resource selection.
        ItemsFilter.PropertyChanged += (_, _) =>
        {
            IsDirty = true;
            NotifyOfPropertyChange(() => Summary);
        };
        // Each list reports edits through DirtyChanged; the display-unit and factor handlers also
        // copy the selected names into the options model.
        UnitsToSummarise.DirtyChanged += UnitsToSummariseDirtyChanged;
        UserDefinedColumns.DirtyChanged += UserDefinedColumnsDirtyChanged;
        UnitsToDisplay.DirtyChanged += UnitsToDisplayOnDirtyChanged;
        FactorsToDisplay.DirtyChanged += FactorsToDisplayDirtyChanged;
    }

    public ResourceSelectionViewModel ItemsFilter
    {
        get => itemsFilter;
        set
        {
            // Compares by reference, so assigning the same instance raises no notification.
            if (ReferenceEquals(itemsFilter, value)) return;
            itemsFilter = value;
            NotifyOfPropertyChange(nameof(ItemsFilter));
        }
    }

    public GroupItemSelectionModel UnitsToSummarise { get; } = new();
    public GroupItemSelectionModel UserDefinedColumns { get; } = new();
    public GroupItemSelectionModel UnitsToDisplay { get; } = new();
    public GroupItemSelectionModel FactorsToDisplay { get; } = new();

    public override IEnumerable<string> Summary
    {
        get
        {
            yield return ReportOptionsModel.CostEstimateLineVisibility.ToDescription() + " cost estimate lines";
            if (ReportOptionsModel.GroupResourceDepth > 0)
                yield return $"Explode group resources {ReportOptionsModel.GroupResourceDepth} deep";
            if (ReportOptionsModel.ShowResourceList) yield return "Show resource list";
            if (ReportOptionsModel.SubstituteLineResourceDescription)
                yield return "Use Resource Description when Cost Estimate Line Description is blank.";
            if (ReportOptionsModel.ShowDefineValue) yield return "Show define values";
            // Counts the selected units, and the line appears only when the list has items. For
            // example, 3 of 5 units selected gives "3/5 units selected for summary".
            var summarisedUnitCount = UnitsToSummarise?.Items.Count(u => u.IsSelected) ?? 0;
            if (UnitsToSummarise != null && UnitsToSummarise.Items.Any())
                yield return $"{summarisedUnitCount}/{UnitsToSummarise.Items.Count()} units selected for summary";

            var summarisedUserDefinedColumnsCount = UserDefinedColumns?.Items.Count(udc => udc.IsSelected) ?? 0;
            if (UserDefinedColumns != null && UserDefinedColumns.Items.Any())
                yield return summarisedUserDefinedColumnsCount + "/" +
                             UserDefinedColumns.Items.Count() + " user defined columns selected";

            var itemCount = UnitsToDisplay?.Items.Count(u => u.IsSelected) ?? 0;
            if (UnitsToDisplay != null && UnitsToDisplay.Items.Any())
                yield return $"{itemCount}/{UnitsToDisplay.Items.Count} units selected";
            // Counts the selected factors by IsSelected. For example, 2 of 4 factors selected
            // gives "2/4 Carbon Factors selected".
            if (FactorsToDisplay.Items.Any())
                yield return
                    $"{FactorsToDisplay.Items.Count(itemSelection => itemSelection.IsSelected)}/{FactorsToDisplay.Items.Count} Carbon Factors selected";
            // The picker writes its own summary line for the chosen resources.
            yield return ItemsFilter.GetSelectedItemSummaries();

            // The base class lines always come after the group-specific ones.
            foreach (var summaryString in base.Summary)
                yield return summaryString;
        }
    }

    public bool IsEditionAtLeastExpress => _productEditionProvider.GetEdition().IsAtLeast(Editions.Express);

    public override void SetData(ProjectGroupResourcesReportDto dto)
    {
        // The request's Resources and Folders are read once PublishClientRequest returns, so the
        // handler fills them during that call.
        var getRequest = new GetResourcesRequest(true);
        ClientEventBroker.PublishClientRequest(getRequest);
        // Maps folder ids to folders so each resource can be paired with its folder. The indexer
        // throws KeyNotFoundException for a FolderId that isn't in the map.
        var foldersById = getRequest.Folders.ToDictionaryWithCapacity(f => f.Id, f => f);
        // A null result makes every group resource start selected, through the "?? true" below. An
        // empty array makes none start selected.
        var selectedItemIds = GetSelectedItemIds();
        var allResources = getRequest.Resources
            .Where(i => i.IsGroupResource)
            .Select(i => new
                ResourceSelectionModel(i, foldersById[i.FolderId], selectedItemIds?.Contains(i.Id) ?? true)).ToArray();
        ItemsFilter.SetData(allResources);
        // For options restored from a saved view, the general options are migrated first. Then
        // depth, line visibility and define-value display are copied from the stored preference
        // model.
        if (ReportOptionsLoadedFromView)
        {
            var oldModel = _userPreferenceStore
                .GetOrCreate<ProjectGroupResourcesReportDisplayOptionsModel>(false);
            MigrateGeneralReportOptions(oldModel);
            ReportOptionsModel.GroupResourceDepth = oldModel.GroupResourceDepth;
            ReportOptionsModel.CostEstimateLineVisibility = oldModel.CostEstimateLineVisibility;
            ReportOptionsModel.ShowDefineValue = oldModel.ShowDefineValue;
        }

        LoadLookupData(dto, getRequest.Resources);
        // Clears the dirty flag that filling the picker and lists may have raised, so loaded data
        // does not count as an edit.
        IsDirty = false;
    }

    private void LoadLookupData(ProjectGroupResourcesReportDto dto, IResourceModel[] resources)
    {
        // Collects units from every resource returned, not only group resources. The units are
        // made distinct and sorted, so "m", "kg", "m" becomes "kg", "m".
        var unitsUsedInResources = resources.SelectMany(i => i.ResourceUsage.UnitQuantities.Keys)
            .Distinct()
            .OrderBy(unit => unit)
            .ToArray();
        // Passes an empty selected list, so all units to summarise start unselected.
        var summarisableUnits = unitsUsedInResources
            .Select(unit => GetUnitSelectionModel(unit, [])).ToArray();
        UnitsToSummarise.Load(summarisableUnits);
        var udcs = dto.UserDefinedColumns
            .Select(udc => new ItemSelectionModel
                { Id = udc.Key, Name = udc.Value }).ToArray();
        UserDefinedColumns.Load(udcs);
        // Uses the same unit set as the summary list, but preselects the names stored in
        // SelectedUnits.
        var unitsInSelectedProject = unitsUsedInResources!
            .Select(unit => GetUnitSelectionModel(unit, ReportOptionsModel.SelectedUnits))
            .ToArray();
        UnitsToDisplay.Load(unitsInSelectedProject);

        var factorModels = dto.CarbonFactors.Select(factor =>
        {
            var factorModel = new ItemSelectionModel
                { Id = factor.Id, Name = factor.Name };
            // A factor is preselected only for options from a saved view whose SelectedFactors
            // contains its name. Matching is by Name, not Id.
            factorModel.IsSelected = ReportOptionsLoadedFromView &&
                                     (ReportOptionsModel.SelectedFactors?.Contains(factor.Name) ?? false);
            return factorModel;
        }).ToArray();
        FactorsToDisplay.Load(factorModels);
    }

    private ItemSelectionModel GetUnitSelectionModel(string unit, string[] selectedUnits)
    {
        // A unit is selected only when the options came from a view and the unit's name is in the
        // list. A null list counts as no units selected.
        var isSelectedUnit = ReportOptionsLoadedFromView && selectedUnits != null && selectedUnits.Contains(unit);
        return new ItemSelectionModel { Name = unit, IsSelected = isSelectedUnit };
    }

    /// <summary>
    /// Fetches resources again. Only newly created group resources are added, and they start
    /// unselected. Removed and updated ids and the folder map go to the picker so it can drop or
    /// refresh entries.
    /// </summary>
    public void Handle(ResourcesChangedClientMessage message)
    {
        var getRequest = new GetResourcesRequest(true);
        ClientEventBroker.PublishClientRequest(getRequest);
        var foldersById = getRequest.Folders.ToDictionaryWithCapacity(f => f.Id, f => f);
        ItemsFilter.UpdateChangedResources(message.RemovedResourceIds, getRequest.Resources
                .Where(r => message.CreatedResourceIds.Contains(r.Id) && r.IsGroupResource)
                .Select(r => new ResourceSelectionModel(r, foldersById[r.FolderId], false)).ToArray(),
            message.UpdatedResourceIds,
            foldersById);
    }

    public void Handle(ResourceResultsCalculatedClientMessage message)
    {
        // Passes the recalculated ids so the picker can refresh those entries.
        ItemsFilter.UpdateChangedResources(message.CalculatedIds);
    }

    public void Handle(ResourceUseInProjectCalculatedClientMessage message)
    {
        // Passes the ids whose project use changed so the picker can refresh them.
        ItemsFilter.UpdateChangedResources(message.UpdatedResourceIds);
    }

    /// <summary>
    /// Returns null when SetData should select everything. That happens when nothing was saved and
    /// the picker is empty, or when options are already loaded but not from a view. Saved-view
    /// options return the stored ids, or an empty array if there are none. Before the options load,
    /// it returns the id of every resource now in the picker.
    /// </summary>
    private Guid[] GetSelectedItemIds()
    {
        if (ReportOptionsModel.SelectedItemIds.IsNullOrEmpty() && ItemsFilter.FilteredItems.IsNullOrEmpty())
            return null;
        if (ReportOptionsLoadedFromView) return ReportOptionsModel.SelectedItemIds ?? [];
        if (!ReportOptionsLoaded) return ItemsFilter.Items?.Select(i => i.ResourceId).ToArray();
        return null;
    }

    private void UserDefinedColumnsDirtyChanged(object sender, EventArgs e)
    {
        // Only marks the options dirty; the selected columns are not copied into the options model
        // here.
        SetDirty();
    }

    private void UnitsToSummariseDirtyChanged(object sender, EventArgs e)
    {
        SetDirty();
    }

    private void UnitsToDisplayOnDirtyChanged(object sender, EventArgs e)
    {
        // Stores the display-unit names in the options model so GetUnitSelectionModel can
        // preselect them on the next load from a view.
        ReportOptionsModel.SelectedUnits = UnitsToDisplay.SelectedItemNames.ToArray();
        SetDirty();
    }

    private void FactorsToDisplayDirtyChanged(object sender, EventArgs e)
    {
        // Stores factor names, not ids, matching the name-based lookup in LoadLookupData.
        ReportOptionsModel.SelectedFactors = FactorsToDisplay.SelectedItemNames.ToArray();
        SetDirty();
    }
}
