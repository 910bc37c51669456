/*
 * Builds the resource filter and the option summary for the Resource Code Allocations report, and
 * keeps the filter in step with resource events. SetData fetches every resource through the event
 * broker and loads them all as selected. When the options came from the view, it then clears the
 * ones missing from the saved selection before the base class takes the DTO. The three Handle
 * methods pass created, removed, updated or recalculated resource ids on to the filter.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Storage;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Resource;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.OverheadCostCodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Resource;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ResourceCodeAllocations;

public sealed class ResourceCodeAllocationsReportOptionsViewModel : CodeAllocationsReportOptionsViewModelBase<
    ResourceCodeAllocationsReportOptions, ResourceCodeAllocationsReportDto>,
    IHandle<ResourcesChangedClientMessage>,
    IHandle<ResourceResultsCalculatedClientMessage>,
    IHandle<ResourceUseInProjectCalculatedClientMessage>
{
    private ResourceSelectionViewModel itemsFilter;

    /// <summary>
    /// Any property change raised by the filter marks the options dirty and refreshes Summary, so
    /// editing the filter counts as an unsaved option change.
    /// </summary>
    public ResourceCodeAllocationsReportOptionsViewModel( IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider, IUserPreferenceStore userPreferenceStore,
        FormattingViewModel.Factory formattingViewModelFactory ) : base( clientEventBroker, securityProvider,
        userPreferenceStore )
    {
        ItemsFilter = new ResourceSelectionViewModel( clientEventBroker, securityProvider,
            formattingViewModelFactory() );
        ItemsFilter.PropertyChanged += ( s, e ) =>
        {
            IsDirty = true;
            NotifyOfPropertyChange( () => Summary );
        };
    }

    public ResourceSelectionViewModel ItemsFilter
    {
        get => itemsFilter;
        set
        {
            if ( itemsFilter == value )
            {
                return;
            }

            itemsFilter = value;
            NotifyOfPropertyChange( nameof( ItemsFilter ) );
        }
    }

    /// <summary>
    /// The substitute-description line, when that option is on, comes before every line produced by
    /// the base summary.
    /// </summary>
    public override IEnumerable<string> Summary
    {
        get
        {
            if ( ReportOptionsModel.SubstituteLineResourceDescription )
            {
                yield return "Use Resource Description when Cost Estimate Line Description is blank";
            }

            foreach ( var item in base.Summary )
            {
                yield return item;
            }
        }
    }

    /// <summary>
    /// The resource list is built before base.SetData runs, so the saved selection is already
    /// applied when the base class handles the DTO.
    /// </summary>
    public override void SetData( ResourceCodeAllocationsReportDto dto )
    {
        //Need to request Resources directly, since all Resources are not sent with the ReportsDto
        var request = new GetResourcesRequest( allowCachedResources: true );
        // The Folders and Resources of the request are read right after this call, so the call
        // must fill them before it returns.
        ClientEventBroker.PublishClientRequest( request, true );

        // The indexer foldersById[item.FolderId] throws KeyNotFoundException if a resource's
        // folder is not in request.Folders.
        var foldersById = request.Folders.ToDictionaryWithCapacity( item => item.Id, item => item );
        // Every resource starts out selected, and LoadSelectedItemIds may narrow this afterwards.
        var selectionModels = request.Resources.Select( item =>
                new ResourceSelectionModel( item, foldersById[item.FolderId], isSelected: true ) )
            .ToArray();

        ItemsFilter.SetData( selectionModels );

        //need to do this after the Model is bound to UI
        if ( ReportOptionsLoadedFromView )
        {
            LoadSelectedItemIds();
            var generalReportOptionsModel =
                _userPreferenceStore.GetOrCreate<ResourceCodeAllocationsReportOptions>( false );
            MigrateGeneralReportOptions( generalReportOptionsModel );
        }

        base.SetData( dto );
    }

    /// <summary>
    /// Keeps only the saved ids selected. For example, with resources A, B and C and saved ids {A},
    /// B and C are deselected. A null or empty saved list leaves every item selected.
    /// </summary>
    private void LoadSelectedItemIds()
    {
        var selectedItems = ReportOptionsModel.SelectedItemIds;
        if ( selectedItems.IsNullOrEmpty() )
        {
            return;
        }

        foreach ( var item in ItemsFilter.Items )
        {
            if ( !selectedItems.Contains( item.ResourceId ) )
            {
                item.IsSelected = false;
            }
        }
    }

    /// <summary>
    /// Fetches the resource list again because the message holds only ids. Of the created ids, only
    /// group resources are added, and they are added unselected.
    /// </summary>
    public void Handle( ResourcesChangedClientMessage message )
    {
        var request = new GetResourcesRequest( allowCachedResources: true );
        ClientEventBroker.PublishClientRequest( request, true );
        var foldersById = request.Folders.ToDictionaryWithCapacity( f => f.Id, f => f );

        ItemsFilter.UpdateChangedResources( message.RemovedResourceIds, request.Resources
                .Where( resource => message.CreatedResourceIds.Contains( resource.Id ) && resource.IsGroupResource )
                .Select( r => new ResourceSelectionModel( r, foldersById[r.FolderId], false ) )
                .ToArray(),
            message.UpdatedResourceIds, foldersById );
    }

    /// <summary>
    /// Resources whose results were recalculated are passed on by id alone, so no fetch is needed
    /// here.
    /// </summary>
    public void Handle( ResourceResultsCalculatedClientMessage message )
    {
        ItemsFilter.UpdateChangedResources( message.CalculatedIds );
    }

    /// <summary>
    /// Resources whose project usage was recalculated are passed on by id alone, like the handler
    /// above.
    /// </summary>
    public void Handle( ResourceUseInProjectCalculatedClientMessage message )
    {
        ItemsFilter.UpdateChangedResources( message.UpdatedResourceIds );
    }
}
