/*
 * Holds the options for the group-resource code-allocation report: the available code sets, the
 * chosen code set, and a selection filter that contains only group resources. SetData fills the
 * code sets from the report dto and builds the filter from a resources request published on the
 * event broker. If the options were loaded from the view, it then reapplies the saved selection
 * and saved options. Any property change on the filter marks the options dirty and refreshes
 * Summary. The three message handlers keep the filter's items in step with resource changes after
 * loading.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeSetResource;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Resource;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Resource;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.GroupResourceCodeAllocations
{
    public sealed class GroupResourceCodeAllocationsReportOptionsViewModel
        : ReportOptionsViewModel<GroupResourceCodeAllocationsReportOptions, GroupResourceCodeAllocationsReportDto>,
            IHandle<ResourcesChangedClientMessage>,
            IHandle<ResourceResultsCalculatedClientMessage>,
            IHandle<ResourceUseInProjectCalculatedClientMessage>
    {
        /// <summary>
        /// Selection of group resources for the report. Its PropertyChanged subscription, set up in
        /// the constructor, drives IsDirty and the Summary notification.
        /// </summary>
        private ResourceSelectionViewModel _itemsFilter;
        /// <summary>
        /// Null until a SetData call receives a dto that has code sets.
        /// </summary>
        private CodeSetSummaryModel[] _codeSets;

        public GroupResourceCodeAllocationsReportOptionsViewModel(
            IClientEventBroker clientEventBroker,
            IUserPreferenceStore userPreferenceStore,
            ISecurityProvider securityProvider,
            FormattingViewModel.Factory formattingViewModelFactory)
            : base(clientEventBroker, securityProvider, userPreferenceStore)
        {
            ItemsFilter = new ResourceSelectionViewModel(clientEventBroker, securityProvider, formattingViewModelFactory());
            // This fires for changes made while SetData fills the filter as well. That is why
            // SetData clears IsDirty as its last step.
            ItemsFilter.PropertyChanged
                += ( s, e ) =>
                {
                    IsDirty = true;
                    NotifyOfPropertyChange( ()
                                                => Summary );
                };
        }

        public ResourceSelectionViewModel ItemsFilter
        {
            get
            {
                return _itemsFilter;
            }
            set
            {
                // Reference comparison, so assigning the same instance again raises no
                // notification.
                if( ReferenceEquals( _itemsFilter, value ) )
                {
                    return;
                }

                _itemsFilter = value;
                NotifyOfPropertyChange( () => ItemsFilter );
            }
        }
        
        public CodeSetSummaryModel[] CodeSets
        {
            get
            {
                return _codeSets;
            }
            set
            {
                // Equals on arrays compares references. A new array from SetData therefore always
                // notifies, even when its contents are unchanged.
                if( Equals( _codeSets, value ) )
                {
                    return;
                }

                _codeSets = value;
                NotifyOfPropertyChange( () => CodeSets );
            }
        }

        /// <summary>
        /// Lazy iterator, rebuilt on each enumeration. The lines come in a fixed order: the code
        /// set, the line visibility, each enabled flag, the filter's selection summary, and then
        /// the base class lines.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<string> Summary
        {
            get
            {
                if( ReportOptionsModel.SelectedCodeSetId is null )
                {
                    // Separates having code sets but none chosen from having no code sets at all.
                    yield return CodeSets != null && CodeSets.Any() ? "No Code Set selected" : "There are no Code Sets available";
                }
                else
                {
                    // If the chosen id is not among CodeSets, GetCodeSetName returns an empty
                    // string and this line reads only " selected".
                    yield return GetCodeSetName() + " selected";
                }

                yield return ReportOptionsModel.CostEstimateLineVisibility.ToDescription() + " cost estimate lines";

                // Zero or a negative depth adds no line. A depth of 2 gives "Explode group
                // resources 2 deep".
                if( ReportOptionsModel.GroupResourceDepth > 0 )
                {
                    yield return string.Format(
                        "Explode group resources {0} deep",
                        ReportOptionsModel.GroupResourceDepth );
                }

                if( ReportOptionsModel.ShowResourceList )
                {
                    yield return "Show resource list";
                }

                if( ReportOptionsModel.SubstituteLineResourceDescription )
                {
                    yield return "Use Resource Description when Cost Estimate Line Description is blank.";
                }

                if( ReportOptionsModel.OnlyShowResourcesWithAllocationsOrCostEstimateAllocations )
                {
                    yield return "Only show Resources with allocations or Cost Estimate allocations.";
                }

                if( ReportOptionsModel.ShowDefineValue )
                {
                    yield return "Show define values";
                }

                yield return ItemsFilter.GetSelectedItemSummaries();
                foreach( var s in base.Summary )
                {
                    yield return s;
                }
            }
        }

        public override void SetData( GroupResourceCodeAllocationsReportDto dto )
        {
            // With no code sets only Refresh runs. CodeSets, the chosen code set and the filter
            // keep their previous values, and IsDirty is left as it was.
            if( dto.CodeSets.IsNullOrEmpty() )
            {
                Refresh();
                return;
            }

            CodeSets = dto.CodeSets.Select( cs => new CodeSetSummaryModel { Id = cs.CodeSetId, Name = cs.CodeSetName } )
                .ToArray();
            // The chosen code set is always overwritten with the one carried by the dto.
            ReportOptionsModel.SelectedCodeSetId = dto.CodeSetId;

            var resourcesRequest = new GetResourcesRequest( allowCachedResources: true );
            // The request's Folders and Resources are read right after publishing, so the code
            // expects the request to be filled during this call.
            ClientEventBroker.PublishClientRequest( resourcesRequest, true );
            // Folder lookup by id, used to attach each resource's folder to its selection model.
            var foldersById = resourcesRequest.Folders.ToDictionaryWithCapacity( item => item.Id, item => item );

            // Only group resources are listed, and each one starts selected.
            var selectionModels = resourcesRequest.Resources
                .Where( resource => resource.IsGroupResource )
                .Select(
                    resource => new ResourceSelectionModel(
                        resource,
                        foldersById[resource.FolderId],
                        isSelected: true ) )
                .ToArray();

            ItemsFilter.SetData( selectionModels );

            if( ReportOptionsLoadedFromView )
            {
                // Reapplies the saved selection, which can only deselect items, and then hands the
                // stored options to MigrateGeneralReportOptions.
                LoadSelectedItemIds();
                var savedReportOptions = _userPreferenceStore.GetOrCreate<GroupResourceCodeAllocationsReportOptions>( false );
                MigrateGeneralReportOptions( savedReportOptions );
            }

            // Clears the dirty flag raised by the filter changes made while loading.
            IsDirty = false;
        }

        public string GetCodeSetName()
        {
            // A null id and Guid.Empty are treated alike and give an empty name. The name is also
            // empty when CodeSets is null or has no matching id.
            var selectedCodeSetId = ReportOptionsModel.SelectedCodeSetId ?? Guid.Empty;
            if( selectedCodeSetId == Guid.Empty )
            {
                return string.Empty;
            }

            return CodeSets?.FirstOrDefault( codeSet => codeSet.Id == selectedCodeSetId )
                ?.Name ?? string.Empty;
        }

        private void LoadSelectedItemIds()
        {
            var selectedItemIds = ReportOptionsModel.SelectedItemIds;
            // A null or empty saved list leaves every item selected rather than deselecting them
            // all.
            if( selectedItemIds.IsNullOrEmpty() )
            {
                return;
            }

            // With saved ids {A} and items A, B and C, the items B and C are deselected and A
            // keeps its current state.
            foreach( var item in ItemsFilter.Items )
            {
                if( !selectedItemIds.Contains( item.ResourceId ) )
                {
                    item.IsSelected = false;
                }
            }
        }
            
        /// <summary>
        /// Created group resources are added unselected, unlike the select-all in SetData. Removed
        /// and updated ids, together with the folder lookup, are passed straight to the filter.
        /// </summary>
        public void Handle(ResourcesChangedClientMessage message)
        {
            var resourcesRequest = new GetResourcesRequest(allowCachedResources: true);
            ClientEventBroker.PublishClientRequest(resourcesRequest, true);
            var foldersById = resourcesRequest.Folders
                .ToDictionaryWithCapacity(f => f.Id, f => f);

            var items = resourcesRequest.Resources
                .Where(r => message.CreatedResourceIds.Contains(r.Id) && r.IsGroupResource)
                .Select(r => new ResourceSelectionModel(r, foldersById[r.FolderId], isSelected: false))
                .ToArray();

            ItemsFilter.UpdateChangedResources(message.RemovedResourceIds, items, message.UpdatedResourceIds, foldersById);
        }

        public void Handle(ResourceResultsCalculatedClientMessage message)
        {
            // Only the ids of resources whose results were calculated are passed on to the filter.
            ItemsFilter.UpdateChangedResources(message.CalculatedIds);
        }

        public void Handle(ResourceUseInProjectCalculatedClientMessage message)
        {
            // Only the ids whose use in the project was recalculated are passed on to the filter.
            ItemsFilter.UpdateChangedResources(message.UpdatedResourceIds);
        }
    }
}
