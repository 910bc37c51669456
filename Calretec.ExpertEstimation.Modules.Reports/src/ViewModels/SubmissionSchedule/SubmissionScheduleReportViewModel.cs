/*
 * Drives the submission schedule report: it fetches the data, feeds it to the options view model,
 * builds the printable report, and flags a refresh when related data changes elsewhere. LoadData
 * sends the current formatting settings with the request and passes the returned dto to the
 * options' SetData before returning it, so option lists match the data the report is built from.
 * CreateReport builds a report model through the injected factory, picks one of two layouts
 * depending on ShowResourceTypeValues, and watermarks it when the project has errors. The message
 * handlers only call NotifyOfRefreshRequired, some of them conditionally.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SubmissionSchedule;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubmissionSchedule;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.SubmissionSchedule;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubmissionSchedule;

[ReportDisplayOptionsModel(typeof(SubmissionScheduleDisplayOptionsModel))]
[Report(ReportGroup.All, ReportArea.Submission, "Submission Schedule", "Prints the sell rates and totals for the items included in the client’s schedule.", 0, "SS")]
[ViewId("5093AA90-3D38-453E-9C30-7B72D53D908A")]
public class SubmissionScheduleReportViewModel : ReportViewModel<SubmissionScheduleReportOptionsViewModel, SubmissionScheduleReportDto>,          
    IHandle<SpreadChangedClientMessage>,
    IHandle<DirectCostScheduleZeroSellTextChangedMessage>,
    IHandle<TaxDataChangedClientMessage>,
    IHandle<DirectCostScheduleItemUserColumnValuesChangedClientMessage>,    
    IHandle<UserColumnsChangedClientMessage>,
    ISupportFormatting    
{
    /// <summary>
    /// Called once per CreateReport with the dto and report name to obtain the factory that builds
    /// the report model.
    /// </summary>
    private readonly Func<SubmissionScheduleReportDto, string, ISubmissionScheduleReportModelFactory> _reportModelFactory;

    #region Properties

    public SubmissionScheduleReportViewModel(
        IClientEventBroker clientEventBroker,
        SubmissionScheduleReportOptionsViewModel reportOptions,
        Func<SubmissionScheduleReportDto, string, ISubmissionScheduleReportModelFactory> reportModelFactory,
        IReportQueryService reportQueryService,IUserSettingsProvider userSettingsProvider, 
        ISecurityProvider securityProvider, 
        IReportConfigurationCommandService reportConfigurationCommandService, 
        IModalDialogProvider modalDialogProvider,
        IReportConfigurationsProvider reportConfigurationsProvider,
        FormattingViewModel.Factory formattingViewModelFactory,
        ReportConfigurationDto reportConfigurationToUse = null)
        : base(clientEventBroker, Resources.NameSubmissionScheduleReport, reportOptions, securityProvider, reportQueryService, userSettingsProvider, reportConfigurationCommandService, modalDialogProvider, reportConfigurationsProvider, reportConfigurationToUse)
    {
        _reportModelFactory = reportModelFactory;
        // Created once per view model, so formatting choices persist across reloads and are sent
        // with every LoadData request.
        FormattingViewModel = formattingViewModelFactory();
    }


    public FormattingViewModel FormattingViewModel { get; }

    #endregion

    protected override SubmissionScheduleReportDto LoadData()
    {
        var getSubmissionScheduleReportResponse = ReportQueryService.GetSubmissionScheduleReport(new GetSubmissionScheduleReportRequest
        {
            FormattingSettings = FormattingViewModel.ToFormattingDto()
        });

        // SetData also clears the options' dirty flag, so a fresh load leaves the options clean.
        ReportOptions.SetData(getSubmissionScheduleReportResponse.ReportDto);
        return getSubmissionScheduleReportResponse.ReportDto;
    }

    protected override IReport CreateReport(SubmissionScheduleReportDto reportDto)
    {
        // The current RefreshRequired state is passed to Create together with the options.
        var report = _reportModelFactory(reportDto, Resources.NameSubmissionScheduleReport).Create(ReportOptions, RefreshRequired);

        XtraReport xtraReport;
        // The resource type layout is chosen only when resource type values are enabled; otherwise
        // the variant without resource types is used.
        if (ReportOptions.ReportOptionsModel.ShowResourceTypeValues)
            xtraReport = new SubmissionScheduleReport(report);
        else
            xtraReport = new SubmissionScheduleNoResourceTypesReport(report);
            
        if(report.ReportInformation.HasProjectErrors)// We should have two reports - for the ones with and without Resource Types and apply a water mark for each individually. But the DevExpress software is annoying so this is a bit of a workaround.
            xtraReport.Watermark.CopyFrom(ReportWatermark.Create(Resources.HasProjectMessage, 24));
        return xtraReport;
    }

    #region Message Handlers

    public void Handle(SpreadChangedClientMessage message)
    {
        // A refresh is requested only once a spread has actually been performed.
        if (message.HasSpreadBeenPerformed)
            NotifyOfRefreshRequired();
    }

    public void Handle(DirectCostScheduleZeroSellTextChangedMessage message)
    {
        // The lookup runs against the currently loaded data. An id that is not found gives null,
        // and the comparison below is then false.
        var item = ReportDto.Items.FirstOrDefault(i => i.Id == message.EntityId);

        // Only items whose sell total is zero trigger a refresh; other items and unknown ids are
        // ignored.
        if (item?.SellTotal == 0)
            NotifyOfRefreshRequired();
    }

    public void Handle(TaxDataChangedClientMessage message)
    {
        // Tax changes always refresh, since both the sales tax label and the tax totals come from
        // the dto.
        NotifyOfRefreshRequired();
    }
    public void Handle(DirectCostScheduleItemUserColumnValuesChangedClientMessage message)
    {
        // Any user column value change refreshes the report, whichever item it belongs to.
        NotifyOfRefreshRequired();
    }

    /// <summary>
    /// User Columns were added. 
    /// </summary>
    public void Handle(UserColumnsChangedClientMessage message)
    {
        NotifyOfRefreshRequired();
    }

    #endregion
}
