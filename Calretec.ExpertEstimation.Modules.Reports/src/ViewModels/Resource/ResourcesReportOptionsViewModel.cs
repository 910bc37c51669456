/*
 * Builds and maintains the options for a resources report: which resources are included, how rows
 * are grouped and sorted, and which user-defined columns, unit totals, unit rates and carbon
 * factors appear. SetData fetches resources and folders through a client request and fills the
 * resource filter. When options came from a saved view, it also restores the saved choices, then
 * loads the lookup lists from the report DTO. Selection groups write their chosen names back into
 * ReportOptionsModel when their dirty state changes. Message handlers keep the filter in step with
 * resource and cost changes, and Summary turns the current state into readable lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Resource;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.Resources;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Resource
{
    public class ResourcesReportOptionsViewModel : ReportOptionsViewModel<ResourcesReportDisplayOptionsModel, ProjectResourcesReportDto>
        , IHandle<ResourcesChangedClientMessage>, IHandle<ResourceResultsCalculatedClientMessage>, IHandle<ResourceUseInProjectCalculatedClientMessage>
        , IHandle<EstimatedCostsUpdatedClientMessage>
    {
        /// <summary>
        /// Maps a ResourceReportModel property name to its display label. Summary looks up
        /// ReportOptionsModel.SortBy here, so SortBy has to be one of these keys.
        /// </summary>
        private Dictionary<string, string> sortByOptions;
        private ResourceSelectionViewModel itemsFilter;
        /// <summary>
        /// These four groups are created once with the instance, and the constructor subscribes
        /// their DirtyChanged events.
        /// </summary>
        public GroupItemSelectionModel UserDefinedColumns { get; } = new GroupItemSelectionModel();
        public GroupItemSelectionModel UnitTotalsToDisplay { get; } = new GroupItemSelectionModel();
        public GroupItemSelectionModel UnitRatesToDisplay { get; } = new GroupItemSelectionModel();
        public GroupItemSelectionModel FactorsToDisplay { get; } = new GroupItemSelectionModel();

        public ResourcesReportOptionsViewModel(IClientEventBroker clientEventBroker, IUserPreferenceStore userPreferenceStore, 
            ISecurityProvider securityProvider, FormattingViewModel.Factory formattingViewModelFactory) 
            : base(clientEventBroker, securityProvider, userPreferenceStore)
        {
            // Runs first in the constructor so SortByOptions is filled before Summary can look up
            // the sort label.
            this.InitializeSortByOptions();

            this.ItemsFilter = new ResourceSelectionViewModel(clientEventBroker, securityProvider, formattingViewModelFactory());
            // Any change on the filter, including selection changes, marks the options dirty. It
            // also raises Summary, because Summary includes the filter's own summary line.
            this.ItemsFilter.PropertyChanged += (s, e) =>
            {
                this.IsDirty = true;
                this.NotifyOfPropertyChange(() => this.Summary);
            };

            // Each handler copies the group's current selection into ReportOptionsModel, except
            // the user-defined column handler, which only marks dirty.
            this.UserDefinedColumns.DirtyChanged += this.UserDefinedColumnsDirtyChanged;
            this.UnitTotalsToDisplay.DirtyChanged += this.UnitTotalsToDisplayDirtyChanged;
            this.UnitRatesToDisplay.DirtyChanged += this.UnitRatesToDisplayDirtyChanged;
            this.FactorsToDisplay.DirtyChanged += this.FactorsToDisplayDirtyChanged;
        }

        public Dictionary<string, string> SortByOptions
        {
            get => this.sortByOptions;
            private set
            {
                // This is a reference comparison, so assigning the same dictionary instance raises
                // no notification.
                if (this.sortByOptions == value)
                {
                    return;
                }

                this.sortByOptions = value;
                this.NotifyOfPropertyChange(nameof(this.SortByOptions));
            }
        }

        public ResourceSelectionViewModel ItemsFilter
        {
            get => this.itemsFilter;
            set
            {
                if (this.itemsFilter == value)
                {
                    return;
                }

                this.itemsFilter = value;
                this.NotifyOfPropertyChange(nameof(this.ItemsFilter));
            }
        }
        
        /// <summary>
        /// An iterator, so the lines are rebuilt each time it is enumerated. The order is:
        /// grouping, supplier note, sorting, usage note, selection counts, the filter summary, then
        /// the base lines.
        /// </summary>
        public override IEnumerable<string> Summary
        {
            get
            {
                yield return "Grouping: " + this.ReportOptionsModel.GroupBy.ToDescription();

                // The supplier-only line appears only when grouping by supplier. If the flag is
                // set under another grouping, nothing is shown for it.
                if (ReportOptionsModel.GroupBy == ResourceReportGrouping.Supplier && ReportOptionsModel.ShowOnlyResourcesWithSupplier)
                {
                    yield return $"Only include resources with a Subcontractor/Supplier";
                }

                // The label comes from SortByOptions, with the direction in brackets. A property
                // without a DisplayName attribute shows its raw property name, for example
                // "Sorting: Cost (Descending)".
                yield return "Sorting: " + this.SortByOptions[this.ReportOptionsModel.SortBy] + 
                    " (" + (this.ReportOptionsModel.SortDescending ? "Descending" : "Ascending") + ")";
                
                if (this.ReportOptionsModel.ShowOnlyResourcesWithUsage)
                {
                    yield return "Only include resources with usage";
                }

                if (this.UserDefinedColumns != null && this.UserDefinedColumns.Items.Any())
                {
                    // Produces selected/total counts. For example, 2 of 5 columns selected gives
                    // "2/5 user defined columns selected". No line appears when the group has no
                    // items.
                    yield return this.UserDefinedColumns.Items.Count(udc => udc.IsSelected).ToString() + "/" +
                        this.UserDefinedColumns.Items.Count().ToString() + " user defined columns selected";
                }

                if (this.UnitTotalsToDisplay != null && this.UnitTotalsToDisplay.Items.Any())
                {
                    yield return $"{this.UnitTotalsToDisplay.Items.Count(u => u.IsSelected)}/{this.UnitTotalsToDisplay.Items.Count} unit totals selected";
                }

                if (this.UnitRatesToDisplay != null && this.UnitRatesToDisplay.Items.Any())
                {
                    yield return $"{this.UnitRatesToDisplay.Items.Count(u => u.IsSelected)}/{this.UnitRatesToDisplay.Items.Count} unit rates selected";
                }

                if (this.FactorsToDisplay.Items.Any())
                {
                    yield return $"{this.FactorsToDisplay.Items.Count(itemSelection => itemSelection.IsSelected)}/{this.FactorsToDisplay.Items.Count} Carbon Factors selected";
                }

                // The filter contributes a single summary line, whatever it selects.
                yield return this.ItemsFilter.GetSelectedItemSummaries();

                // Lines from the base class come last.
                foreach (var selection in base.Summary)
                {
                    yield return selection;
                }
            }
        }

        private void InitializeSortByOptions()
        {
            // Reflects over the public properties of ResourceReportModel and skips any marked
            // NonSortingProperty. Each remaining property is keyed by name, and its value is the
            // DisplayName attribute text if present, otherwise the name itself.
            this.SortByOptions = typeof(ResourceReportModel)
                .GetProperties()
                .Where(p => p.GetCustomAttribute(typeof(NonSortingPropertyAttribute)) == null)
                .ToDictionary(k => k.Name, v => v.GetCustomAttribute(typeof(DisplayNameAttribute)) is DisplayNameAttribute attr 
                    ? attr.DisplayName 
                    : v.Name);
        }

        public override void SetData(ProjectResourcesReportDto dto)
        {
            // The results are read from the request object right after publishing, so this relies
            // on the request being filled during the publish call.
            var resourcesAndFolders = new GetResourcesRequest(true);
            base.ClientEventBroker.PublishClientRequest(resourcesAndFolders);
            // Every resource's FolderId is expected to be in this lookup, because each model below
            // is built from its folder.
            var foldersById = resourcesAndFolders.Folders.ToDictionaryWithCapacity(f => f.Id, f => f);

            // New models are built with true as the third argument, whereas the created-resource
            // path in Handle passes false.
            var resources = resourcesAndFolders.Resources
                .Select(i => new ResourceSelectionModel(i, foldersById[i.FolderId], true))
                .ToArray();

            this.ItemsFilter.SetData(resources);

            // Saved selections and display preferences are applied only when the options were
            // loaded from a view.
            if (this.ReportOptionsLoadedFromView)
            {
                var selectedItemIds = this.ReportOptionsModel.SelectedResourceIds;
                
                // A null or empty id list leaves every item as it was built. Otherwise, items
                // whose ResourceId is not listed are deselected; listed items are not changed
                // here.
                if (!selectedItemIds.IsNullOrEmpty())
                {
                    foreach (var resource in this.ItemsFilter.Items.Where(i => !selectedItemIds.Contains(i.ResourceId)))
                    {
                        resource.IsSelected = false;
                    }
                }

                // Stored display preferences are read and copied over ReportOptionsModel.
                // MigrateReportOptions covers grouping, sorting and the two filter flags.
                var displayOptionsModel = this._userPreferenceStore.GetOrCreate<ResourcesReportDisplayOptionsModel>(false);
                
                MigrateGeneralReportOptions(displayOptionsModel);
                MigrateReportOptions(displayOptionsModel);
            }

            // Runs after the view check, because the lookup lists use ReportOptionsLoadedFromView
            // and the stored selections to preselect items.
            this.LoadLookupData(dto);

            // Cleared last, so dirty marking raised while the filter and lists were being filled
            // is not reported as a user edit.
            this.IsDirty = false;
        }

        private void MigrateReportOptions(ResourcesReportDisplayOptionsModel displayOptionsModel)
        {
            this.ReportOptionsModel.GroupBy = displayOptionsModel.GroupBy;
            this.ReportOptionsModel.SortBy = displayOptionsModel.SortBy;
            this.ReportOptionsModel.SortDescending = displayOptionsModel.SortDescending;
            this.ReportOptionsModel.ShowOnlyResourcesWithSupplier = displayOptionsModel.ShowOnlyResourcesWithSupplier;
            this.ReportOptionsModel.ShowOnlyResourcesWithUsage = displayOptionsModel.ShowOnlyResourcesWithUsage; 
        }

        /// <summary>
        /// Whenever the dirty state changes, the stored array is replaced with the currently
        /// selected unit names, not merged with the old array.
        /// </summary>
        private void UnitRatesToDisplayDirtyChanged(object sender, EventArgs e)
        {
            this.ReportOptionsModel.SelectedRateUnits = this.UnitRatesToDisplay.SelectedItemNames.ToArray();
            this.SetDirty();
        }

        private void UnitTotalsToDisplayDirtyChanged(object sender, EventArgs e)
        {
            this.ReportOptionsModel.SelectedTotalUnits = this.UnitTotalsToDisplay.SelectedItemNames.ToArray();
            this.SetDirty();
        }

        /// <summary>
        /// Unlike the other groups, user-defined column selections are not written into
        /// ReportOptionsModel here.
        /// </summary>
        private void UserDefinedColumnsDirtyChanged(object sender, EventArgs e)
        {
            this.SetDirty();
        }

        private void FactorsToDisplayDirtyChanged(object sender, EventArgs e)
        {
            this.ReportOptionsModel.SelectedFactors = this.FactorsToDisplay.SelectedItemNames.ToArray();
            this.SetDirty();
        }

        private void LoadLookupData(ProjectResourcesReportDto dto)
        {
            // When the DTO has no user-defined columns, the group is not reloaded and keeps
            // whatever it held before.
            if (!dto.UserDefinedColumns.IsNullOrEmpty())
            {
                // The dictionary key becomes Id and the value becomes Name, sorted by Name.
                // IsSelected is left at its default.
                var userDefinedColumns = dto.UserDefinedColumns
                    .Select(udc => new ItemSelectionModel { Id = udc.Key, Name = udc.Value })
                    .OrderBy(udc => udc.Name)
                    .ToArray();

                this.UserDefinedColumns.Load(userDefinedColumns);
            }

            // The same unit list is projected twice into separate model instances, so total and
            // rate selections stay independent. Each is preselected from its own stored array.
            var units = dto.Units
                .Select(unit => this.GetUnitSelectionModel(unit, this.ReportOptionsModel.SelectedTotalUnits))
                .ToArray();

            this.UnitTotalsToDisplay.Load(units);

            var ratesUnits = dto.Units
               .Select(unit => this.GetUnitSelectionModel(unit, this.ReportOptionsModel.SelectedRateUnits))
               .ToArray();

            this.UnitRatesToDisplay.Load(ratesUnits);

            // Factors are matched by name, not id. The null-conditional check keeps a null
            // SelectedFactors from throwing and leaves the factor unselected.
            var factors = dto.CarbonFactors
                .Select(factor => new ItemSelectionModel { Id = factor.Id, Name = factor.Name, 
                    IsSelected = this.ReportOptionsLoadedFromView && this.ReportOptionsModel.SelectedFactors?.Contains(factor.Name) == true })
                .ToArray();

            this.FactorsToDisplay.Load(factors);
        }

        /// <summary>
        /// For example, with options loaded from a view and selectedUnits ["m", "kg"], unit "kg" is
        /// selected and "t" is not. When options were not loaded from a view, every unit starts
        /// unselected.
        /// </summary>
        private ItemSelectionModel GetUnitSelectionModel(string unit, string[] selectedUnits)
        {
            var isSelected = this.ReportOptionsLoadedFromView && selectedUnits != null
                && selectedUnits.Contains(unit);
            return new ItemSelectionModel { Name = unit, IsSelected = isSelected };
        }

        /// <summary>
        /// Resources, folders and the project total are fetched again. Models are built only for
        /// created resources, each given its percentage of the current project total. Removed ids,
        /// updated ids and the folder lookup are passed to the filter unchanged.
        /// </summary>
        public void Handle(ResourcesChangedClientMessage message)
        {
            var resourcesAndFolders = new GetResourcesRequest(true);
            this.ClientEventBroker.PublishClientRequest(resourcesAndFolders);

            var estimatedTotalRequest = new GetProjectTotalRequest();
            this.ClientEventBroker.PublishClientRequest(estimatedTotalRequest);

            var foldersById = resourcesAndFolders.Folders.ToDictionaryWithCapacity(f => f.Id, f => f);

            this.ItemsFilter.UpdateChangedResources(
                message.RemovedResourceIds,
                resourcesAndFolders.Resources
                    .Where(r => message.CreatedResourceIds.Contains(r.Id))
                    .Select(r =>
                    {
                        var resourceSelectionModel = new ResourceSelectionModel(r, foldersById[r.FolderId], false);
                        resourceSelectionModel.UpdatePercentageOfProject(estimatedTotalRequest.ProjectTotal);
                        return resourceSelectionModel;
                    })
                    .ToArray(),
                message.UpdatedResourceIds,
                foldersById);
        }

        /// <summary>
        /// Only the recalculated ids are passed on, and the filter refreshes those resources
        /// itself.
        /// </summary>
        public void Handle(ResourceResultsCalculatedClientMessage message)
        {
            this.ItemsFilter.UpdateChangedResources(message.CalculatedIds);
        }

        public void Handle(ResourceUseInProjectCalculatedClientMessage message)
        {
            this.ItemsFilter.UpdateChangedResources(message.UpdatedResourceIds);
        }

        /// <summary>
        /// Only the project-level estimated total is passed, and the filter updates its resources
        /// against that figure.
        /// </summary>
        public void Handle(EstimatedCostsUpdatedClientMessage message)
        {
            this.ItemsFilter.UpdateEstimatedCostsForResources(message.EstimatedCosts.ProjectEstimatedCosts.Total);
        }
    }
}
