/*
 * Produces the Resource Code Allocations report from a DTO that the report query service returns
 * for the selected code set. RefreshResults fetches that DTO using the current formatting and
 * passes it to the options view model only when it holds code sets. CreateReport keeps only the
 * lines whose resource is selected in the options filter and adds a watermark when no code sets
 * exist. A code-set update message calls for a refresh only when it names the selected code set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.OverheadCostCodeAllocations;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.WebServices.Reports.CodeAllocations;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ResourceCodeAllocations;

[Report(ReportGroup.All, ReportArea.CostSchedule, "Resource Code Allocations", "Prints the Code Allocations for Resources.", 6, "RCAR")]
[ViewId( "2357210F-F509-4A77-A544-0DD33077EE2B" )]
[ReportDisplayOptionsModel( typeof( ResourceCodeAllocationsReportOptions ) )]
public sealed class ResourceCodeAllocationsReportViewModel : CodeAllocationsReportViewModelBase<
    ResourceCodeAllocationsReportDto, ResourceCodeAllocationsReportOptionsViewModel>
{
    private readonly IReportInformationModelFactory _reportInfoFactory;

    public ResourceCodeAllocationsReportViewModel( IClientEventBroker clientEventBroker,
        IProjectCommandService projectCommandService, IProjectQueryService projectQueryService,
        ResourceCodeAllocationsReportOptionsViewModel reportOptions, ISecurityProvider securityProvider,
        IReportQueryService reportQueryService, IUserSettingsProvider userSettingsProvider,
        IReportConfigurationCommandService reportConfigurationCommandService,
        IModalDialogProvider modalDialogProvider, IReportConfigurationsProvider reportConfigurationsProvider,
        IReportInformationModelFactory reportInfoFactory, FormattingViewModel.Factory formattingViewModelFactory,
        ReportConfigurationDto reportConfigurationToUse = null )
        : base( clientEventBroker, projectCommandService, projectQueryService,
            Resources.NameResourceCodeAllocationsReport, reportOptions, securityProvider, reportQueryService,
            userSettingsProvider,
            reportConfigurationCommandService, modalDialogProvider, reportConfigurationsProvider,
            reportConfigurationToUse )
    {
        _reportInfoFactory = reportInfoFactory;
        FormattingViewModel = formattingViewModelFactory();
    }

    /// <summary>
    /// A null DTO gives no report. Otherwise the report keeps only the selected lines and gets a
    /// watermark when the DTO has no code sets.
    /// </summary>
    protected override IReport CreateReport( ResourceCodeAllocationsReportDto reportDto )
    {
        if ( reportDto == null )
        {
            return null;
        }

        var reportInfo = _reportInfoFactory.BuildModel( reportDto.HasProjectWarnings, reportDto.HasProjectErrors,
            reportDto.ProjectTenderNumber, ReportOptions.ReportOptionsModel, "{0} - {1}",
            ReportOptions.GetCodeSetName() );
        // The selection is read when the report is built, so filter changes made after the last
        // refresh still affect the lines that are printed.
        var selectedIds = GetSelectedResourceIds();
        var report = new ResourceCodeAllocationsReport( GetReportModel( reportDto, selectedIds ),
            ReportOptions.ReportOptionsModel, reportInfo );

        // A null or empty code set collection falls through to the watermark branch.
        if ( !reportDto.CodeSets.IsNullOrEmpty() )
        {
            return report;
        }

        report.Watermark.CopyFrom( ReportWatermark.Create( "No Code Sets Exist", 24 ) );
        return report;
    }

    protected override ResourceCodeAllocationsReportDto RefreshResults()
    {
        // The request carries the selected code set id, which may be null, and the current
        // formatting settings.
        var message = ReportQueryService
            .GetResourceCodeAllocationsReport( new GetResourceCodeAllocationsReportRequest
                { CodeSetId = ReportOptions.ReportOptionsModel.SelectedCodeSetId, FormattingSettings = FormattingViewModel.ToFormattingDto() } ).Report;
        // Options are updated only when code sets came back. An empty result leaves the current
        // filter and options unchanged.
        if ( !message.CodeSets.IsNullOrEmpty() )
        {
            ReportOptions.SetData( message );
        }

        // Clears the pending-refresh flag once fresh results have been fetched.
        _refreshRequested = false;
        return message;
    }

    /// <summary>
    /// Ignores the message when no code set is selected or when it names a different code set.
    /// </summary>
    public override void Handle( CodeSetUpdatedClientMessage message )
    {
        if ( !ReportOptions.ReportOptionsModel.SelectedCodeSetId.HasValue ||
             ReportOptions.ReportOptionsModel.SelectedCodeSetId.Value != message.CodeSetId )
        {
            return;
        }

        NotifyOfRefreshRequired();
    }

    /// <summary>
    /// Returns a HashSet so the per-line Contains check in GetReportModel does not scan the whole
    /// list each time.
    /// </summary>
    private HashSet<Guid> GetSelectedResourceIds()
    {
        return ReportOptions.ItemsFilter.Items.Where( item => item.IsSelected )
            .Select( item => item.ResourceId )
            .ToHashSet();
    }

    /// <summary>
    /// Keeps a DTO line only when its Id matches a selected resource id, so lines for deselected
    /// resources are dropped. Each kept line is mapped with the substitute-description option,
    /// which lets the item model use the resource description in place of the line description.
    /// </summary>
    private ResourceCodeAllocationsReportModel GetReportModel( ResourceCodeAllocationsReportDto reportDto,
        HashSet<Guid> selectedResourceIds )
    {
        return new ResourceCodeAllocationsReportModel(
            reportDto.Lines.Where( line => selectedResourceIds.Contains( line.Id ) )
                .Select( line =>
                    ResourceCodeAllocationsReportItemModel.FromDto( line,
                        ReportOptions.ReportOptionsModel.SubstituteLineResourceDescription ) ) );
    }
}
