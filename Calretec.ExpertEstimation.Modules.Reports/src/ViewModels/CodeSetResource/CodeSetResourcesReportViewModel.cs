/*
 * View model for the Code Set Resources report. RefreshResults fetches the report DTO for the
 * selected code set id and passes it to the options view model. CreateReport then builds the
 * DevExpress report through an injected model factory, and adds a watermark when no code sets
 * exist. The class also answers the CSV export action's client request with the current DTO and
 * resource-type options. Code set update, add or remove messages mark the report for refresh. A
 * removal of the selected code set also clears the selection first.
 */
using System;
using System.IO;
using System.Linq;
using Caliburn.Micro;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting.Drawing;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeSetResource;
using Calretec.ExpertEstimation.Modules.Reports.Reports.CodeSetResource;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;
using Calretec.ExpertEstimation.Modules.Reports.Events.Requests;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetResource;

/// <summary>
/// The ViewId must match the RibbonOwnerViewId on ExportToCsvAction, or that export button is not
/// attached to this view.
/// </summary>
[Report(ReportGroup.All, ReportArea.Codes, "Code Set Resources", "Prints the resources allocated to each code of a Code Set.", 1, "CSRR")]
[ViewId("66519509-324B-4916-9F1E-77B4FDAA5AE0")]
[ReportDisplayOptionsModel(typeof(CodeSetResourcesReportDisplayOptionsModel))]
public class CodeSetResourcesReportViewModel :
    CodeReportViewModelBase<CodeSetResourcesReportDto, CodeSetResourcesReportOptionsViewModel>,
    IHandle<CodeSetResourcesReportDtoClientRequest>,
    IHandle<CodeSetsAddedOrRemovedClientMessage>
{
    /// <summary>
    /// The factory takes the report DTO and the report name, and returns a model factory whose
    /// Create receives the options view model.
    /// </summary>
    private readonly Func<CodeSetResourcesReportDto, string, ICodeSetResourcesReportModelFactory> _reportModelFactory;

    public CodeSetResourcesReportViewModel(
        IClientEventBroker clientEventBroker,
        IProjectCommandService projectCommandService,
        IProjectQueryService projectQueryService,
        CodeSetResourcesReportOptionsViewModel reportOptions,
        IReportQueryService reportQueryService,
        IUserSettingsProvider userSettingsProvider,
        Func<CodeSetResourcesReportDto, string, ICodeSetResourcesReportModelFactory> reportModelFactory,
        ISecurityProvider securityProvider,
        IReportConfigurationCommandService reportConfigurationCommandService,
        IModalDialogProvider modalDialogProvider,
        IReportConfigurationsProvider reportConfigurationsProvider,
        ReportConfigurationDto reportConfigurationToUse = null) :
        base(
            clientEventBroker,
            projectCommandService,
            projectQueryService,
            Resources.NameCodeSetResourcesReport,
            reportOptions,
            securityProvider,
            reportQueryService,
            userSettingsProvider,
            reportConfigurationCommandService,
            modalDialogProvider,
            reportConfigurationsProvider,
            reportConfigurationToUse
            )

    {
        _reportModelFactory = reportModelFactory;
    }

    /// <summary>
    /// SelectedItemId is sent as it stands, including null, so the server decides which code set to
    /// report on when nothing is selected.
    /// </summary>
    protected override CodeSetResourcesReportDto RefreshResults()
    {
        var reportDto = ReportQueryService.GetCodeSetResourceReport(
           new GetCodeSetResourceReportRequest
           {
               CodeSetId = ReportOptions.ReportOptionsModel.SelectedItemId
           })
           .ReportDto;

        // SetData, and with it Refresh, runs only when code sets exist. With an empty or null
        // list, the options keep their previous list and selection.
        if (reportDto.CodeSets is not null && reportDto.CodeSets.Any())
        {
            ReportOptions.SetData(reportDto);
        }

        // This clears the pending-refresh flag held by the base class once fresh data has been
        // fetched.
        _refreshRequested = false;

        return reportDto;
    }

    public override void Handle(CodeSetUpdatedClientMessage message)
    {
        // A message for any other code set is ignored. With no selection, the null id never equals
        // the message's CodeSetId, so no refresh happens.
        if (ReportOptions.ReportOptionsModel.SelectedItemId != message.CodeSetId)
        {
            return;
        }
        NotifyOfRefreshRequired();
    }

    protected override IReport CreateReport(CodeSetResourcesReportDto reportDto)
    {
        // Without data, no report is built.
        if (reportDto is null)
        {
            return null;
        }

        // The report is always built from the DTO, even when it has no code sets, so the watermark
        // below goes on a real report object.
        var report = new CodeSetResourcesReport(_reportModelFactory
            .Invoke(reportDto, Resources.NameCodeSetResourcesReport)
            .Create(ReportOptions));

        if (reportDto.CodeSets is not null && reportDto.CodeSets.Any())
        {
            return report;
        }

        // The watermark is added only for the empty case, to tell the user why the report has no
        // content.
        report.Watermark.CopyFrom(ReportWatermark.Create("No Code Sets Exist", 24));

        return report;
    }

    /// <summary>
    /// This fills the export action's request from the last fetched ReportDto, which may be null;
    /// in that case the action stops. The flags are copied into a plain options DTO for the
    /// server-side CSV builder.
    /// </summary>
    public void Handle(CodeSetResourcesReportDtoClientRequest message)
    {
        message.ReportData = ReportDto;
        message.ReportOptions = new CodeSetResourcesReportOptionsDto
        {
            ShowLabourResources = ReportOptions.ReportOptionsModel.ShowLabourResources,
            ShowMaterialResources = ReportOptions.ReportOptionsModel.ShowMaterialResources,
            ShowPlantResources = ReportOptions.ReportOptionsModel.ShowPlantResources,
            ShowSubcontractResources = ReportOptions.ReportOptionsModel.ShowSubcontractResources,
            ShowOtherResources = ReportOptions.ReportOptionsModel.ShowOtherResources,
            OtherResourceTypeTitle = ClientConstants.PropertyDisplayTitles.OtherResourceTypeTitle
        };
        message.ReportTitle = "Code Set Resources";
        message.DefaultFileName = "Code Set Resources";
        // Marking the request handled tells the broker a handler has answered it.
        message.IsHandled = true;
    }

    public void Handle(CodeSetsAddedOrRemovedClientMessage clientMessage)
    {
        // The null check comes first because the cast to Guid would fail on a null selection.
        if (ReportOptions.ReportOptionsModel.SelectedItemId is not null && clientMessage.Removed.Contains((Guid)ReportOptions.ReportOptionsModel.SelectedItemId))
        {
            ReportOptions.ReportOptionsModel.SelectedItemId = null;
        }
        // A refresh is requested for every add or remove message, whether or not the selection
        // changed, so the code set list in the options stays current.
        NotifyOfRefreshRequired();
    }
}
