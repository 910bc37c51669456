/*
 * Holds the options for the resource usage tree report: two display flags kept on
 * ReportOptionsModel and a resource selection filter. SetData requests resources and folders
 * through the event broker and rebuilds the filter, keeping each resource's selection state. When
 * the options came from a saved view, it then migrates the stored preferences. Any property change
 * in the filter marks the options dirty and refreshes the summary text. Messages about changed,
 * recalculated or re-costed resources are passed on to the filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Caliburn.Micro;

using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports.ResourceUsageReport;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Resource;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ResourceUsage;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Resource;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ResourceUsage;

public class ResourceUsageTreeReportOptionsViewModel
    : ReportOptionsViewModel<ResourceUsageTreeDisplayOptionsModel, ResourceUsageTreeReportDto>
    , IHandle<ResourcesChangedClientMessage>
    , IHandle<ResourceResultsCalculatedClientMessage>
    , IHandle<ResourceUseInProjectCalculatedClientMessage>
    , IHandle<EstimatedCostsUpdatedClientMessage>
{
    public ResourceUsageTreeReportOptionsViewModel(
        IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider,
        IUserPreferenceStore userPreferenceStore,
        FormattingViewModel.Factory formattingViewModelFactory)
        : base(clientEventBroker, securityProvider, userPreferenceStore)
    {
        // The filter gets its own formatting view model instance from the factory.
        ItemsFilter = new ResourceSelectionViewModel(clientEventBroker, securityProvider, formattingViewModelFactory());
        // Every filter property change, including selection changes, counts as an edit and
        // re-raises Summary, because the summary's last line comes from the filter.
        ItemsFilter.PropertyChanged += (s, e) =>
        {
            IsDirty = true;
            NotifyOfPropertyChange(() => Summary);
        };
    }

    public ResourceSelectionViewModel ItemsFilter
    {
        get => _selectResourcesViewModel;
        set
        {
            if (_selectResourcesViewModel == value)
            {
                return;
            }

            _selectResourcesViewModel = value;
            NotifyOfPropertyChange("ItemsFilter");
        }
    }

    /// <summary>
    /// The lines are yielded lazily in a fixed order: assignment mode, path mode, then the filter's
    /// selection summary. Each enumeration reads the current values.
    /// </summary>
    public override IEnumerable<string> Summary
    {
        get
        {
            yield return ReportOptionsModel.ShowResourceAssignments
                ? "Display all locations that a Resource is assigned."
                : "Display only contributing Resource Usage locations.";

            yield return ReportOptionsModel.ShowUsagePath ? "Display complete path to Resource location." : "Show only the location where a Resource is used.";

            yield return ItemsFilter.GetSelectedItemSummaries();
        }
    }

    public bool ShowResourceAssignments
    {
        get => ReportOptionsModel.ShowResourceAssignments;
        set
        {
            // Returns early when the value is unchanged, so assigning the current value raises no
            // notification.
            if (Equals(ShowResourceAssignments, value))
            {
                return;
            }

            ReportOptionsModel.ShowResourceAssignments = value;
            NotifyOfPropertyChange(nameof(ShowResourceAssignments));
        }
    }

    public bool ShowUsagePath
    {
        get => ReportOptionsModel.ShowUsagePath;
        set
        {
            if (Equals(ShowUsagePath, value))
            {
                return;
            }

            ReportOptionsModel.ShowUsagePath = value;
            NotifyOfPropertyChange(nameof(ShowUsagePath));
        }
    }

    private ResourceSelectionViewModel _selectResourcesViewModel;

    public override void SetData(ResourceUsageTreeReportDto dto)
    {
        // The handler fills this request object, and Folders and Resources are read from it after
        // publishing. They must therefore be populated by the time PublishClientRequest returns.
        var options = new GetResourcesRequest(allowCachedResources: true);
        ClientEventBroker.PublishClientRequest(options);
        // The selection is taken before the filter is repopulated, so the saved or current choice
        // carries over into the new items.
        var selectedItemIds = GetSelectedItemIds();
        // Each resource's FolderId must be a key here, or the lookup below throws
        // KeyNotFoundException.
        Dictionary<Guid, IFolderModel> foldersById = options.Folders.ToDictionaryWithCapacity(f => f.Id, f => f);

        ItemsFilter.SetData(options.Resources.Select(r => new ResourceSelectionModel(r,
                foldersById[r.FolderId],
                selectedItemIds?.Contains(r.Id) ?? true))
            .ToArray());

        // Only options restored from a saved view merge in the general stored preferences.
        if (ReportOptionsLoadedFromView)
        {
            var generalOptions = _userPreferenceStore.GetOrCreate<ResourceUsageTreeDisplayOptionsModel>(false);
            MigrateGeneralReportOptions(generalOptions);

            MigrateReportOptions();
        }

        // Cleared last, so property changes raised while the filter was being repopulated do not
        // leave the options marked as edited.
        IsDirty = false;
    }

    private void MigrateReportOptions()
    {
        ShowResourceAssignments = ReportOptionsModel.ShowResourceAssignments;
        ShowUsagePath = ReportOptionsModel.ShowUsagePath;
    }

    /// <summary>
    /// Repopulates from scratch through SetData and reports whether the options came from a saved
    /// view.
    /// </summary>
    public bool RefreshData(ResourceUsageTreeReportDto dto)
    {
        SetData(dto);
        return ReportOptionsLoadedFromView;
    }

    #region Messaging

    public void Handle(ResourcesChangedClientMessage message)
    {
        // The changed ids are copied into an array before being passed to the filter.
        ItemsFilter.UpdateChangedResources(message.UpdatedResourceIds.ToArray());
    }

    public void Handle(ResourceResultsCalculatedClientMessage message)
    {
        ItemsFilter.UpdateChangedResources(message.CalculatedIds);
    }

    public void Handle(ResourceUseInProjectCalculatedClientMessage message)
    {
        ItemsFilter.UpdateChangedResources(message.UpdatedResourceIds);
    }

    public void Handle(EstimatedCostsUpdatedClientMessage message)
    {
        // Only the project's total estimated cost is forwarded, not per-resource figures.
        ItemsFilter.UpdateEstimatedCostsForResources(message.EstimatedCosts.ProjectEstimatedCosts.Total);
    }

    #endregion

    /// <summary>
    /// Returns an empty array when there are no saved ids and no filtered items. For options from a
    /// saved view it returns the saved ids, or an empty array if there are none. Otherwise it
    /// returns the ids of the selected filter items, or null when the filter has no item list, and
    /// SetData treats null as selecting everything.
    /// </summary>
    public Guid[]? GetSelectedItemIds()
    {
        if (ReportOptionsModel.SelectedResourceIds.IsNullOrEmpty() && ItemsFilter.FilteredItems.IsNullOrEmpty())
        {
            return [];
        }

        if (ReportOptionsLoadedFromView)
        {
            return ReportOptionsModel.SelectedResourceIds ?? [];
        }

        return ItemsFilter.Items?
            .Where(r => r.IsSelected)
            .Select(i => i.ResourceId)
            .ToArray();
    }
}
